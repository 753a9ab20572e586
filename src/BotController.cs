using UnityEngine;

public class BotController : MonoBehaviour
{
    public float healthCurrent = 100;
    public float healthMax = 100;
    public bool agressive;
    bool defeated;

    // A bot counts once for the defeat missions, when its health first runs out.
    void Update()
    {
        if (healthCurrent <= 0 && !defeated)
        {
            defeated = true;
            GameManager.Instance.GetComponent<MissionManager>().killCurrent++;
        }
    }
}
