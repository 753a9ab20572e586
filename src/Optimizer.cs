using UnityEngine;

public class Optimizer : MonoBehaviour {
	
	public bool on;
	public float sqrDist;
	public int steps;
	public string gtag;
	int x = 0;
	GameObject[] g;
	Transform[] trg;
	Vector3 vdist;
	Transform tr;
	void Start () {
		tr = transform;
		g = GameObject.FindGameObjectsWithTag(gtag);
		trg = new Transform[g.Length];
		for(int i=0; i<g.Length; i++){
			trg[i] = g[i].transform;
		}
		Debug.Log("<color=red>LOD OBJS = "+g.Length+"</color>");
	}
	
	void Update () {
		if(on && g.Length > 0){
			for(int i=1; i<=steps; i++){
				x++;
				if(x >= g.Length)x = 0;
				if(g[x] != null){
					vdist = trg[x].position - tr.position;
					if(g[x].activeSelf){
						if(vdist.sqrMagnitude >= sqrDist){
							g[x].SetActive(false);
						}
					}
					else
						if(vdist.sqrMagnitude <= sqrDist){
							g[x].SetActive(true);
						}
				}
			}
		}
	}
}
