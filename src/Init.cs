/*
 * At scene start, spawns the first prefab, scatters 3000 branches over three fixed areas and
 * attaches a nest place to each tree tagged TR.
 */
using UnityEngine;

public class Init : MonoBehaviour {

	public GameObject[] prefs;
	public GameObject branches;
	public GameObject[] trees;
	public GameObject nestPlace;

	GameObject toParent;

	void Awake () {

		Instantiate(prefs[0]);

		trees = GameObject.FindGameObjectsWithTag("TR");
		GameObject branch;
		// Each loop places 1000 branches at random X and Z inside its own rectangle, all at the
		// same fixed height.
		for(int i = 0; i < 1000; i++){
			branch = Instantiate(branches);
			branch.transform.localPosition = new Vector3(Random.Range(190f,450f),48.985f,Random.Range(270f,580f));
		}
		for(int i = 0; i < 1000; i++){
			branch=Instantiate(branches);
			branch.transform.localPosition = new Vector3(Random.Range(563f,870f),48.985f,Random.Range(-44f,165f));
		}
		for(int i = 0; i < 1000; i++){
			branch=Instantiate(branches);
			branch.transform.localPosition = new Vector3(Random.Range(1043f,1249f),48.985f,Random.Range(-93f,498f));
		}
		
		foreach(GameObject tree in trees){
			if(Random.Range(0,1.0f) <= 11.0f){
				GameObject nest = Instantiate(nestPlace);	
				nest.transform.parent = tree.transform;
				nest.transform.localPosition = Vector3.zero;
				// The nest starts at the tree's origin and is raised to a world height of at least
				// 53; e.g. a tree at y 50 gets its nest at 53.
				if(nest.transform.position.y < 53.0f)
					nest.transform.position = new Vector3(nest.transform.position.x,53.0f,nest.transform.position.z);
			}
		}
	}
	
}
