using UnityEngine;

public class FadeRed : MonoBehaviour {

	public bool on;
	public float intensity, speed;
	private float t;
	private Color cimg;

	// Use this for initialization
	void Awake () {
		t = 0;
	}
	
	public void StartFade(){
		GetComponent<UnityEngine.UI.Image>().color = new Color(GetComponent<UnityEngine.UI.Image>().color.r, GetComponent<UnityEngine.UI.Image>().color.g,
						GetComponent<UnityEngine.UI.Image>().color.b, intensity);
		t = intensity;
	 	on = true;
	}
	// Update is called once per frame
	void Update () 
	{
	  if(on)
		{
			t -= Time.deltaTime*speed;
			GetComponent<UnityEngine.UI.Image>().color = new Color(GetComponent<UnityEngine.UI.Image>().color.r, GetComponent<UnityEngine.UI.Image>().color.g,
						GetComponent<UnityEngine.UI.Image>().color.b, t);
			if(t < 0){
				t = 0;
				GetComponent<UnityEngine.UI.Image>().color = new Color(GetComponent<UnityEngine.UI.Image>().color.r, GetComponent<UnityEngine.UI.Image>().color.g,
						GetComponent<UnityEngine.UI.Image>().color.b, 0f);
				on = false;
			}
		}

	}
}
