/*
 * Drives flight and the btnGRND button from trigger contacts using the PlayerController
 * singleton's grounded flag: touching water while grounded starts flight, and damage zones show
 * the button only while airborne.
 */
using UnityEngine;
using UnityEngine.UI;

public class FlyTrigger : MonoBehaviour
{

    public GameObject btnGRND;
    PlayerType playerType;
    public GameObject what;
    public string tag;


    void Start()
    {
        
    }

    void OnTriggerEnter(Collider col)
    {
        if (col.CompareTag("water") && PlayerController.Instance.isGround == true)
        {
            PlayerController.Instance.Fly();
            
        }

        if (col.CompareTag("CanDamage"))
        {
            
            // Grounding is read only on entry, so landing inside the zone leaves the button as it
            // was.
            if (PlayerController.Instance.isGround == false)
            {
                btnGRND.SetActive(true);
            }

            if (PlayerController.Instance.isGround == true)
            {
                btnGRND.SetActive(false);
            }
        }

    }


    void OnTriggerExit(Collider col)
    {
        
        what = col.gameObject;
        tag = col.tag; 
        Debug.Log(what);
        Debug.Log(tag);

        // Here name is this object's own, so an object named trforward keeps the button shown on
        // exit.
        if (col.CompareTag("CanDamage") && name!= "trforward")
        {
            
            btnGRND.SetActive(false);
        }


    }


}
