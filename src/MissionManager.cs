/*
 * Tracks one side mission at a time. GetMission picks a random target and reward, Update compares
 * the current counters with that target, and SetMission adds the reward to the GameManager on the
 * same object's XP and currency, then clears the mission. Id 1 counts objects, id 2 counts
 * defeats, and id 0 means no mission.
 */
using UnityEngine;
using UnityEngine.UI;

public class MissionManager : MonoBehaviour {
    public int myMisId;

    // count poop
    public int objectMax;
    public int objectCurrent;

    // count animals
    public int killMax;
    public int killCurrent;

    public int misCount;
    public Text misText;
    public Text misProgress;

    public Text misCountText;

    private bool misComplete;

    public GameObject misWindow;
    public GameObject misBtn;


	void Start () {
        misText.text = "Mission doesn't exist";
        misProgress.text = "?/?";
        misCountText.text = "0";
    }

	void Update () {
        // The flag ensures each completion is rewarded only once, since SetMission resets it along
        // with myMisId.
        if (myMisId == 1 && !misComplete)
        {
            misProgress.text = objectCurrent.ToString() + "/" + objectMax.ToString();
            if (objectCurrent >= objectMax)
            {
                misComplete = true;
                SetMission();
            }
        }
        if (myMisId == 2 && !misComplete)
        {
            misProgress.text = killCurrent.ToString() + "/" + killMax.ToString();
            if (killCurrent >= killMax)
            {
                misComplete = true;
                SetMission();
            }
        }
    }

    public void SetMission() {
        // Does nothing unless Update has marked the mission complete.
        if (misComplete)
        {
            if (myMisId == 1)
            {
                objectCurrent = 0;
                objectMax = 0;
            }
            else if (myMisId == 2)
            {
                killCurrent = 0;
                killMax = 0;
            }
            else if (myMisId == 3)
            {

            }
            // XP and currency both grow by the same reward amount.
            GetComponent<GameManager>().playerInfo.XP += misCount;
            GetComponent<GameManager>().playerInfo.xpCurrency += misCount;
            misText.text = "No task";
            misProgress.text = "?/?";
            misCountText.text = "0";
            myMisId = 0;
            misComplete = false;
        }
    }

    public void GetMission(int id, string animalName) {
        // Plays the sound through the PlayerController on the object named "GameManager".
        GameObject.Find("GameManager").GetComponent<PlayerController>().SoundPlay("soundMissionActive");
        myMisId = id;
        if (myMisId != 0) {
            if (myMisId == 1) {
                // Random.Range with ints excludes the upper bound, so 5 to 10 objects at 100 each.
                // Example: 7 gives 700.
                objectMax = Random.Range(5, 11);
                misCount = objectMax * 100;
                misText.text = "Collected " + objectMax.ToString() + " objects";
                misCountText.text = misCount.ToString();
            }
            else if (myMisId == 2) {
                // 1 to 5 defeats at 125 each. Example: 4 gives 500.
                killMax = Random.Range(1, 6);
                misCount = killMax * 125;
                misText.text = "Defent " + killMax.ToString() + " " + animalName;
                misCountText.text = misCount.ToString();
            }
            else if(myMisId == 3){

            }
        } else {
            // With id 0 only the progress counters are cleared.
            killCurrent = 0;
            objectCurrent = 0;
        }
    }
}
