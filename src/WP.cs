/*
 * Waypoint node; Car picks its next target at random from next_wps.
 */
using UnityEngine;
using System.Collections.Generic;

public class WP : MonoBehaviour {

	public List<Transform> next_wps;
	public Transform[] prev_wps;

	
	void OnDrawGizmos () {

		foreach(var t in next_wps){
			if(t != null)
				Gizmos.color = Color.green;
		}
	}

}
