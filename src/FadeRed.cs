/*
 * Fades a UI Image out: StartFade sets its alpha to intensity, then Update lowers alpha by speed
 * per second until it reaches zero, keeping RGB unchanged.
 */
using UnityEngine;

public class FadeRed : MonoBehaviour {

	public bool on;
	public float intensity, speed;
	private float alpha;
	private Color cimg;

	// Use this for initialization
	void Awake () {
		alpha = 0;
	}
	
	public void StartFade(){
		GetComponent<UnityEngine.UI.Image>().color = new Color(GetComponent<UnityEngine.UI.Image>().color.r, GetComponent<UnityEngine.UI.Image>().color.g,
						GetComponent<UnityEngine.UI.Image>().color.b, intensity);
		// The alpha field tracks the image alpha, so Update counts down from intensity; e.g.
		// intensity 0.5 and speed 2 fade out in 0.25 seconds.
		alpha = intensity;
	 	on = true;
	}
	// Update is called once per frame
	void Update () 
	{
	  if(on)
		{
			alpha -= Time.deltaTime*speed;
			GetComponent<UnityEngine.UI.Image>().color = new Color(GetComponent<UnityEngine.UI.Image>().color.r, GetComponent<UnityEngine.UI.Image>().color.g,
						GetComponent<UnityEngine.UI.Image>().color.b, alpha);
			// The last step can overshoot below zero, so alpha is pinned at zero and the fade
			// stops until StartFade runs again.
			if(alpha < 0){
				alpha = 0;
				GetComponent<UnityEngine.UI.Image>().color = new Color(GetComponent<UnityEngine.UI.Image>().color.r, GetComponent<UnityEngine.UI.Image>().color.g,
						GetComponent<UnityEngine.UI.Image>().color.b, 0f);
				on = false;
			}
		}

	}
}
