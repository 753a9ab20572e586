/*
 * Fades this Image's alpha toward zero at 1.1 per second, which takes about 0.9 s from fully
 * opaque. While sas is positive it then resets the Image to opaque white and decrements sas, so
 * sas sets how many more fades play.
 */
using UnityEngine;
using UnityEngine.UI;

public class fadeStats : MonoBehaviour
{
    Image im;
    public int sas;
    void Start()
    {
        im = GetComponent<Image>();
    }

    // Update is called once per frame
    void Update()
    {
        if(im.color.a > 0) {
            Color tmp = im.color;
            tmp.a -= Time.deltaTime*1.1f;
            im.color = tmp;
        }
        else {
            if(sas > 0) {
                im.color = new Color(1, 1, 1, 1);
                sas--;
            }
               
        }
    }
}
