/*
 * Checkpoint trigger with an id that caches the position of the object named "p"+id. When a
 * collider tagged "Player" enters it, the point sets on. If car1's bot is aiming at the previous
 * point, it moves the bot's target to this one, so points advance strictly in order. E.g. with
 * botPoint 4, entering id 5 sets 5, while entering id 7 changes nothing.
 */
using System; using UnityEngine;

public class gPoint : MonoBehaviour {

    public int id;
    public bool on;
    public Vector3 _pv = Vector3.zero;
    void Start()
    {
        if (GameObject.Find("p" + id.ToString()) != null)
        {
            _pv = GameObject.Find("p" + id.ToString()).transform.position;
        }
    }

    void OnTriggerEnter(Collider coll)
    {
        if (coll.tag == "Player" && GameObject.Find("p" + id.ToString()) != null)
        {
            on = true;
            Debug.Log("направление на точку ");
            Debug.Log(id);
            GameObject car = GameObject.Find("car1");
           if(car != null)
           {
                if (car.GetComponent<CarController>().botPoint == id - 1)
                {
                    car.GetComponent<CarController>().botPoint = id;
                    car.GetComponent<CarController>().botPT = _pv;
                }
           }
        }      
    }

    void Update()
    {

    }
}
