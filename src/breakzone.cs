/*
 * Trigger volume that sets Car.inBrakeZone while a collider carrying Car is inside, so Car drops
 * its speed to 4.
 */
using UnityEngine;

public class breakzone : MonoBehaviour {

    void OnTriggerEnter(Collider coll)
    {
        if (coll.GetComponent<Car>())
        {
            coll.GetComponent<Car>().inBrakeZone = true;
        }
    }

    void OnTriggerExit(Collider coll)
    {
        if (coll.GetComponent<Car>())
        {
            coll.GetComponent<Car>().inBrakeZone = false;
        }
    }
}
