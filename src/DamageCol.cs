/*
 * Damages the player when it hits something tagged "CanDamage" while airborne and moving at
 * runSpeed 4 or more. That costs 5% of healthMax, e.g. 5 of 100, plus a backward impulse of 2.
 * Entering an "Auto" trigger costs a flat 50 health, sets ADS_COunter's ptime to 220 and pushes
 * back with 3.
 */
using System; using UnityEngine;

public class DamageCol : MonoBehaviour 
{ 
    public Rigidbody rb; 
    public float thrust; 
    void Start () { rb = GetComponent<Rigidbody>(); } 
    void OnCollisionEnter(Collision myCollision) {
        if (myCollision.gameObject.CompareTag("CanDamage") && !PlayerController.Instance.isGround && PlayerController.Instance.runSpeed >= 4f) 
        { PlayerController.Instance.healthCurrent -= PlayerController.Instance.healthMax * 0.05f; rb.AddForce(-transform.forward * 2f, ForceMode.Impulse); } }
    void OnCollisionExit(Collision myCollision) {
    }
    void OnTriggerEnter(Collider col)
    {
        if (col.CompareTag("Auto"))
        {
            PlayerController.Instance.healthCurrent -= 50;
            ADS_COunter.Instance.ptime = 220f;
            rb.AddForce(-transform.forward * 3f, ForceMode.Impulse);
        }
    }
}
