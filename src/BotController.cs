using UnityEngine;

public class BotController : MonoBehaviour
{
    public float healthCurrent = 100;
    public float healthMax = 100;
    public bool agressive;
}
