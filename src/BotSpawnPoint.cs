using UnityEngine;
using System.Collections.Generic;

public class BotSpawnPoint : MonoBehaviour {

	public string PlayerObjectName = "FPSController";
	public string WaterObjectName = "WaterProDaytime";
	public float MaxInstanceDistance = 180;
	public float MinInstanceDistance =  70;
	public int MaxBotsInSpawnPoint = 7;
	public float Timer = 1f;
	public int RandomInstancePercent = 50;
	public string[] PrefabNames = new string[]{ "botMan","botHuman","vetki"};
	
	private Transform pltr;
	private Transform wtrtr;
	public List<GameObject> bots;
	private static List<GameObject> _bots;
	private float d,md;
	private float t;
	private GameObject g;
	private int rnd;

	public static List<GameObject> Bots{
		get{
			if(_bots == null){
				_bots = new List<GameObject>();
			}
			return _bots;
		}
	}


	void Start () {

		Destroy(GetComponent<MeshRenderer>());
		Destroy(GetComponent<MeshFilter>());

		pltr = GameObject.Find("Player").transform;

		bots = new List<GameObject>();
		if(Bots.Count>0){
			Bots.Clear();
		}


	}
	void Update () {
		t+=Time.deltaTime;
		if(t > Timer){
			t = 0;
			CreateBot();
		}
	}

	void CreateBot(){

		rnd = Random.Range(1,100);

		if(rnd <= RandomInstancePercent){
		
			d = Vector3.Distance (pltr.position,transform.position);
		
			if(d > MinInstanceDistance && d < MaxInstanceDistance){

				int i = bots.Count;
				int n = Bots.Count;
				if(n < MaxBotsInSpawnPoint){

					md = 99999;
					for(int j = 0; j < bots.Count; j++){
						if(bots[j]!=null){
							d = Vector3.Distance(bots[j].transform.position,transform.position);
							if(d > 0.001f && d < md){
								md = d;
							}
						}
						else{
							bots.RemoveAt(j--);
						}
					}

					if(md > 8){
						g = Instantiate(Resources.Load("Bots/"+PrefabNames[Random.Range(0,PrefabNames.Length)]), transform.position+new Vector3(0,0,0), Quaternion.Euler(new Vector3(0,Random.Range(0,359),0))) as GameObject;
						g.transform.SetParent(transform);
						bots.Add(g);
						Bots.Add(g);
					}
				}
			}



		}




	}
}
