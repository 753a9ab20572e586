// Stand-ins for the ad and analytics services: no ad network and no analytics here, so each call
// only logs what would happen.
using UnityEngine;

public class GBNHZshow : MonoBehaviour
{
    public static GBNHZshow Instance { get { return FindObjectOfType<GBNHZshow>(); } }
    public void ShowNow() { Debug.Log("Ad: an interstitial ad would show here"); }
}

public class ADS_COunter : MonoBehaviour
{
    public static ADS_COunter Instance { get { return FindObjectOfType<ADS_COunter>(); } }
    // The ad timer.
    public float ptime;
}

public class LANRIDORFlurry : MonoBehaviour
{
    public void pSetEventKeyVal(string key, string value) { Debug.Log("Analytics: " + key + " = " + value); }
}
