using UnityEngine;

// Holds the tag and the object of what the player's front trigger touches.
public class PlayerTriggerCollider : MonoBehaviour
{
    public string coltag;
    public GameObject colobj;

    void OnTriggerEnter(Collider col)
    {
        coltag = col.tag;
        colobj = col.gameObject;
    }

    void OnTriggerStay(Collider col)
    {
        coltag = col.tag;
        colobj = col.gameObject;
    }

    void OnTriggerExit(Collider col)
    {
        coltag = null;
        colobj = null;
    }
}
