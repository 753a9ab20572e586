using UnityEngine;

public class looker : MonoBehaviour
{
    GameObject[] bpl;
    public GameObject player;
    private static looker _instance;
    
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
        bpl = GameObject.FindGameObjectsWithTag("BuildingPlace");
    }
    public void updateNests()
    {
        bpl = GameObject.FindGameObjectsWithTag("BuildingPlace");
    }
    // Update is called once per frame
    void Update()
    {
        float dist = 1000000000000;
        for(int i = 0; i < bpl.Length; i++) {
            if(bpl[i] != null) {
                if(bpl[i].transform.Find("Nest") != null) {
                    if(bpl[i].transform.Find("Nest").transform.Find("chicks") != null || bpl[i].transform.Find("Nest").transform.Find("chicks(Clone)") != null) {
                        if((player.transform.position - bpl[i].transform.position).magnitude < dist) {
                            dist = (player.transform.position - bpl[i].transform.position).magnitude;
                            Vector3 vvd = transform.localRotation.eulerAngles;
                            transform.LookAt(bpl[i].transform);
                        }
                    }
                }
                else {
                    if((player.transform.position - bpl[i].transform.position).magnitude < dist) {
                        dist = (player.transform.position - bpl[i].transform.position).magnitude;
                        Vector3 vvd = transform.localRotation.eulerAngles;
                        transform.LookAt(bpl[i].transform);
                    }
                }
            }
        }
    }
}
