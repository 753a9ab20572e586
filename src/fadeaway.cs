/*
 * Empty MonoBehaviour with Start and Update that do nothing.
 */
using UnityEngine;

public class fadeaway : MonoBehaviour
{
    void Start()
    {

    }

    void Update()
    {
    }
}
