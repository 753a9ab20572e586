/*
 * Culls objects by distance: Start gathers the objects tagged gtag, and each Update checks a few
 * of them in turn, hiding those at or beyond the square root of sqrDist and showing those within
 * it.
 */
using UnityEngine;

public class Optimizer : MonoBehaviour {
	
	public bool on;
	public float sqrDist;
	public int steps;
	public string gtag;
	int current = 0;
	GameObject[] objects;
	Transform[] targets;
	Vector3 offset;
	Transform tr;
	void Start () {
		tr = transform;
		objects = GameObject.FindGameObjectsWithTag(gtag);
		targets = new Transform[objects.Length];
		for(int i=0; i<objects.Length; i++){
			targets[i] = objects[i].transform;
		}
		Debug.Log("<color=red>LOD OBJS = "+objects.Length+"</color>");
	}
	
	void Update () {
		if(on && objects.Length > 0){
			// Spreads the checks over frames; e.g. with 100 objects and steps 10, each object is
			// checked every 10 frames.
			for(int i=1; i<=steps; i++){
				current++;
				if(current >= objects.Length)current = 0;
				// Destroyed objects compare equal to null and are skipped.
				if(objects[current] != null){
					offset = targets[current].position - tr.position;
					if(objects[current].activeSelf){
						if(offset.sqrMagnitude >= sqrDist){
							objects[current].SetActive(false);
						}
					}
					else
						if(offset.sqrMagnitude <= sqrDist){
							objects[current].SetActive(true);
						}
				}
			}
		}
	}
}
