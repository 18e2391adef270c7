/*
 * Falls until a 0.1 radius circle at checkPlatform overlaps the platform layer, then freezes its X
 * position. A Bullet trigger destroys it.
 */
using UnityEngine;

public class HopMau : MonoBehaviour
{
    bool hittingPlatform;
    public Transform checkPlatform;
    public LayerMask whatIsPlatform;
    public GameObject du;
    Rigidbody2D rb;
    void Start()
    {
        hittingPlatform = false;
        rb = GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update()
    {
        hittingPlatform = Physics2D.OverlapCircle(checkPlatform.position,0.1f,whatIsPlatform);
        if(hittingPlatform)
        {
            // Plain assignment clears any other constraint flags set on the body.
            rb.constraints = RigidbodyConstraints2D.FreezePositionX;
        }
    }
    private void OnTriggerEnter2D(Collider2D col) 
    {
        if(col.gameObject.tag=="Bullet")
        {
            Destroy(gameObject);
        }
    }
}
