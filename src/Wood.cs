/*
 * Fires the Rotate animation trigger every frame once the Boom found at start has set check to
 * false, which happens at its 0.9 second mark.
 */
using UnityEngine;

public class Wood : MonoBehaviour
{
    private Animator anim;
    private Boom boom;
    void Start()
    {
        boom = FindObjectOfType<Boom>();
        anim = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        if(!boom.check)
        {
            anim.SetTrigger("Rotate");
        }
    }
}
