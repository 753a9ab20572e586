/*
 * Adds 100000 to the currency of the GameManager object's player data and sets "money" to 100,
 * which stops SaveTutor from granting it again.
 */
using UnityEngine;

public class IfYouBuyItIGiveYouMoney : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void getMoney(){
		GameObject.Find ("GameManager").GetComponent<GameManager> ().playerInfo.xpCurrency += 100000;
		PlayerPrefs.SetInt ("money", 100);
	}
}
