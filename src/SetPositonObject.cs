/*
 * Moves the object 1.7 world units down once, in Awake, before any Start method runs.
 */
using UnityEngine;

public class SetPositonObject : MonoBehaviour
{
    void Awake()
    {
        transform.position = new Vector3(transform.position.x, transform.position.y - 1.7f, transform.position.z);
    }
}
