/*
 * A pickup that falls until a 0.1 radius circle at checkPlatform overlaps the platform layer,
 * after which it keeps only vertical motion. When it touches the Player, it adds five to both
 * valueBullet and out_bullet on Player_Shoot and destroys itself.
 */
using UnityEngine;

public class HopDan : MonoBehaviour
{
    Player_Shoot player;
    bool hittingPlatform;
    public Transform checkPlatform;
    public LayerMask whatIsPlatform;
    public GameObject du;

    Rigidbody2D rb;
    void Start()
    {
        player = FindObjectOfType<Player_Shoot>();
        hittingPlatform = false;
        rb = GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update()
    {
        hittingPlatform = Physics2D.OverlapCircle(checkPlatform.position,0.1f,whatIsPlatform);
        if(hittingPlatform)
        {
            // Assigning replaces every earlier constraint flag with X only. This repeats each
            // frame while the overlap lasts.
            rb.constraints = RigidbodyConstraints2D.FreezePositionX;
        }
    }
    private void OnTriggerEnter2D(Collider2D col)
    {
        if(col.gameObject.tag=="Player")
        {
            player.valueBullet += 5;
            player.out_bullet += 5;
            Destroy(gameObject);
        }
    }
}
