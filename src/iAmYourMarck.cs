/*
 * Each frame it follows its parent's x and z while keeping its own height, and holds a fixed
 * 180-degree yaw whatever the parent's rotation.
 */
using UnityEngine;

public class iAmYourMarck : MonoBehaviour
{
    private Transform pl;
    void Start()
    {
        pl = transform.parent;
    }

    // Update is called once per frame
    void Update()
    {
        transform.position = new Vector3(pl.position.x, transform.position.y, pl.position.z);
        transform.eulerAngles = Vector3.up * 180.0f;
    }
}
