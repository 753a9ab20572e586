/*
 * Each frame, sizes a two-part health bar from the health fraction and turns it to face the object
 * named Camera.
 */
using UnityEngine;

public class HealthIndicator : MonoBehaviour {

	GameObject cam;
	public BotController botc;
	public Transform ind, indb;
	public float proc;

	void Awake(){
		cam = GameObject.Find("Camera");
	}

	void Update () {

		proc = botc.healthCurrent / botc.healthMax;

		// Negative health shows as an empty bar.
		if(proc < 0){
			proc = 0;
		}

		ind.localScale = new Vector3(proc,1,1);
		indb.localScale = new Vector3(1-proc,1,1);

		transform.LookAt(cam.transform.position);
	}
}
