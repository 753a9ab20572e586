/*
 * When count equals exactly 10, it sets GameManager.isNest and spawns the eggs prefab as a child
 * at this object's origin. It then moves count to 11 so this happens only once.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class counter : MonoBehaviour
{
    public GameObject eggs;
    public int count;
    void Update()
    {
        if(count == 10) {
            GameManager.Instance.isNest = true;
            count = 11;
            GameObject eggc = Instantiate(eggs);
            eggc.transform.parent = transform;
            eggc.transform.localPosition = Vector3.zero;
        }
    }
}
