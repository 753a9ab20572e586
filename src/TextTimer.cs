/*
 * Empty behaviour whose Start and Update do nothing.
 */
using UnityEngine;

public class TextTimer : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
	
	}
}
