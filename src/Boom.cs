/*
 * Turns a hit from a Bullet or Petrol into a timed explosion. The hit starts the animation and a
 * clock. At 0.9 seconds the boom object replaces the wood and check turns false. At 1 second this
 * object disables itself.
 */
using UnityEngine;

public class Boom : MonoBehaviour
{
    public GameObject boom;
    public GameObject wood;
    /// <summary>
    /// Wood polls this flag. It stays true until the clock reaches 0.9 seconds.
    /// </summary>
    public bool check;

    private Animator anim;
    private float timer;
    private bool start;
    void Start()
    {
        anim = GetComponent<Animator>();
        timer = 0;
        start = true;
        check = true;
    }

    void Update()
    {
        // The clock only runs once a trigger has cleared start. Nothing sets start back, so the
        // explosion cannot be cancelled.
        if(!start)
        {
            timer += Time.deltaTime;
        }
        if(timer >=0.9f)
        {
            boom.SetActive(true);
            wood.SetActive(false);
            check = false;
        }
        if(timer>= 1f)
        {
            print("ok");
            gameObject.SetActive(false);
        }
    }
    private void OnTriggerEnter2D(Collider2D col)
    {
        if(col.gameObject.tag == "Bullet")
        {
            anim.SetTrigger("explosive");
            start = false;
        }
        if(col.gameObject.tag =="Petrol")
        {
            anim.SetTrigger("explosive");
            start = false;
        }
    }
}
