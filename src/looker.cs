/*
 * Each frame, points this object at the "BuildingPlace"-tagged object nearest to `player`. A place
 * with a Nest child counts only when that nest holds chicks. The places are cached in Start and
 * refreshed only by updateNests, so tags added later are ignored until that call. In GameMode 0,
 * the object disables itself on levels 1 and 2.
 */
using UnityEngine;

public class looker : MonoBehaviour
{
    GameObject[] places;
    public GameObject player;
    private static looker _instance;
    
    /// <summary>
    /// Returns the cached instance, or finds one in the scene on first use.
    /// </summary>
    public static looker Instance
    {
        get {
            if (_instance == null){
                _instance = FindObjectOfType<looker>();
                if (_instance == null)
                {
                    _instance = new looker();
                }
            }
            return _instance;
        }
    }

    void Start()
    {
        if(GameManager.Instance.playerInfo.GameMode == 0) {
            if (GameManager.Instance.playerInfo.LevelCurrent == 1 || GameManager.Instance.playerInfo.LevelCurrent == 2) {
                gameObject.SetActive(false);
            }
        }
        places = GameObject.FindGameObjectsWithTag("BuildingPlace");
    }
    public void updateNests()
    {
        places = GameObject.FindGameObjectsWithTag("BuildingPlace");
    }
    // Update is called once per frame
    void Update()
    {
        // A huge starting distance lets the first qualifying place win. If no place qualifies, the
        // rotation stays as it was.
        float dist = 1000000000000;
        for(int i = 0; i < places.Length; i++) {
            // The null check skips cached places that have since been destroyed.
            if(places[i] != null) {
                // Places with a Nest count only when a "chicks" or "chicks(Clone)" child exists,
                // while places with no Nest always count.
                if(places[i].transform.Find("Nest") != null) {
                    if(places[i].transform.Find("Nest").transform.Find("chicks") != null || places[i].transform.Find("Nest").transform.Find("chicks(Clone)") != null) {
                        if((player.transform.position - places[i].transform.position).magnitude < dist) {
                            dist = (player.transform.position - places[i].transform.position).magnitude;
                            transform.LookAt(places[i].transform);
                        }
                    }
                }
                else {
                    if((player.transform.position - places[i].transform.position).magnitude < dist) {
                        dist = (player.transform.position - places[i].transform.position).magnitude;
                        transform.LookAt(places[i].transform);
                    }
                }
            }
        }
    }
}
