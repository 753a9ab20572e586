using UnityEngine;

public class BotController : MonoBehaviour
{
    public float healthCurrent = 100;
    public float healthMax = 100;
    public bool agressive;
    bool defeated;

    // A bot counts once, when its health first runs out, and only while a defeat mission is open.
    void Update()
    {
        if (healthCurrent <= 0 && !defeated)
        {
            defeated = true;
            if (GameManager.Instance.GetComponent<MissionManager>().myMisId == 2)
                GameManager.Instance.GetComponent<MissionManager>().killCurrent++;
        }
    }
}
