using UnityEngine;

public class iDontNeed : MonoBehaviour
{
    public GameManager gm;
    void Start()
    {
        if(gm.playerInfo.GameMode == 0) {
            gameObject.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
