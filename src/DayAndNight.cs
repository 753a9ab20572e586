/*
 * Runs a repeating light cycle. Each frame it advances its own clock by unscaled time and sets the
 * skybox "_Exposure" and the ambient intensity from a cosine of that clock.
 */
using UnityEngine;

public class DayAndNight : MonoBehaviour {

	public float DayLength = 300f;
	public  float DayFrequency;

	public float timeNight = 0.01f;
	public float timeNull = 0.01f;

	public float defaultExposure = 0.6f;

    private static DayAndNight _instance;

    public GameObject btnSleep;
    public bool isBntActive;

    public float t = 0;

	public GameObject screenSleep;

	public float exposure;


    public static DayAndNight Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = GameObject.FindObjectOfType<DayAndNight>();

                if (_instance == null)
                {
                    GameObject container = new GameObject("DayAndNight");
                    _instance = container.AddComponent<DayAndNight>();
                }
            }

            return _instance;
        }
    }

	void Start () {
		DayFrequency = Mathf.PI/DayLength;
		timeNight = timeNull;
	}  
	
	void Update () {
		// Unscaled time keeps the cycle moving while Time.timeScale is 0 on the pause or win
		// screens.
		t += Time.unscaledDeltaTime;
		DayFrequency = Mathf.PI/DayLength;

		// Exposure swings 0.4 either side of defaultExposure, from 0.2 to 1.0 with the defaults.
		// One full cycle takes 2π/timeNight seconds, about 628 s at 0.01.
		exposure = defaultExposure+ (Mathf.Cos (t*timeNight)*0.4f);
		RenderSettings.skybox.SetFloat("_Exposure", exposure);
		RenderSettings.ambientIntensity = exposure;
	}

}
