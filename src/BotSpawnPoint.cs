/*
 * Every Timer seconds this spawn point may create one bot, chosen at random from the prefabs under
 * Resources "Bots/", at its own position. It does so only when the object named "Player" is
 * farther than MinInstanceDistance and nearer than MaxInstanceDistance from it. The static Bots
 * list is shared by every spawn point, so MaxBotsInSpawnPoint caps the combined count. The
 * per-point bots list keeps each new bot at least 8 units from the bots this point has already
 * spawned.
 */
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
	
	private Transform playerTransform;
	private Transform waterTransform;
	public List<GameObject> bots;
	/// <summary>
	/// Static, so it holds bots from every spawn point and lives across scene loads; always reach
	/// it through Bots, which creates it on first use.
	/// </summary>
	private static List<GameObject> _bots;
	private float distance,minDistance;
	private float t;
	private GameObject bot;
	private int roll;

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

		// Requires an active object named exactly "Player" at Start, otherwise .transform throws.
		playerTransform = GameObject.Find("Player").transform;

		bots = new List<GameObject>();
		// Each spawn point's Start empties the shared list, which drops entries left over from an
		// earlier scene.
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

		// The integer overload excludes the upper bound, so roll is 1..99; with
		// RandomInstancePercent 50, rolls 1..50 pass, 50 of 99 outcomes.
		roll = Random.Range(1,100);

		if(roll <= RandomInstancePercent){
		
			distance = Vector3.Distance (playerTransform.position,transform.position);
		
			if(distance > MinInstanceDistance && distance < MaxInstanceDistance){

				// Compares the shared count across all spawn points, not this point's own bots.
				if(Bots.Count < MaxBotsInSpawnPoint){

					// Finds the nearest surviving child bot. Destroyed entries are removed, and
					// the j-- keeps the loop from skipping the element that shifts into slot j.
					minDistance = 99999;
					for(int j = 0; j < bots.Count; j++){
						if(bots[j]!=null){
							distance = Vector3.Distance(bots[j].transform.position,transform.position);
							// A bot closer than 0.001 is ignored, so one still standing exactly on
							// the point does not block the next spawn.
							if(distance > 0.001f && distance < minDistance){
								minDistance = distance;
							}
						}
						else{
							bots.RemoveAt(j--);
						}
					}

					if(minDistance > 8){
						// The integer Random.Range gives a yaw of 0..358 degrees and an index of
						// 0..Length-1.
						bot = Instantiate(Resources.Load("Bots/"+PrefabNames[Random.Range(0,PrefabNames.Length)]), transform.position, Quaternion.Euler(new Vector3(0,Random.Range(0,359),0))) as GameObject;
						bot.transform.SetParent(transform);
						bots.Add(bot);
						Bots.Add(bot);
					}
				}
			}



		}




	}
}
