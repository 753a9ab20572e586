/*
 * Keeps this object facing opposite the Player object's yaw (player yaw + 180°), with pitch and
 * roll held at zero.
 */
using UnityEngine;

public class Map_ArrowRotator : MonoBehaviour {

    // Игрок
	private Transform playerTransform;

	void Start () {
		playerTransform = GameObject.Find ("Player").transform;
	}
	
	void Update () {
		transform.eulerAngles = new Vector3(0, playerTransform.eulerAngles.y+180, 0);
	}
}
