/*
 * Shows btnGrnd while a short forward ray hits a collider not tagged "null" and the player is a
 * bird. It hides the button when the ray hits anything else.
 */
using UnityEngine;

public class RayCastPlace : MonoBehaviour {

	public GameObject btnGrnd;
    void Start () {
	
	}
	
	void Update () {

		// The ray starts 0.25 units ahead of the object and reaches at most 1 unit further.
		Ray ray = new Ray(transform.position+transform.forward*0.25f, transform.forward);
		
		RaycastHit hit = new RaycastHit();
		// When the ray hits nothing, the button keeps whatever state it had last.
		if(Physics.Raycast(ray, out hit, 1)){
			Debug.Log("Shoot");
			Debug.DrawLine (ray.origin, hit.point, new Color(1,0,0), 0.1f);
			if(hit.collider.tag != "null" && PlayerController.Instance.playerType == PlayerType.Bird)
			{
				Debug.Log ("CanDamage");
				btnGrnd.SetActive (true);
			}else{
				btnGrnd.SetActive (false);
			}
		}
	}
}
