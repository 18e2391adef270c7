using UnityEngine;

/// <summary>
/// The player's shell. Player_Shoot shows it at the muzzle when it fires; it flies along the gun
/// under gravity, and once it lands, hits or leaves the level it hides and the next shot can be
/// aimed.
/// </summary>
public class Bullet : MonoBehaviour
{
    // Speed for each unit of Player_Shoot.speedBullet.
    public float force = 0.45f;
    public float limitX = 12;
    public float limitY = -8;

    private Player_Shoot player_Shoot;
    private Rigidbody2D rb;

    void Awake()
    {
        player_Shoot = FindObjectOfType<Player_Shoot>();
        rb = GetComponent<Rigidbody2D>();
    }

    void OnEnable()
    {
        Vector3 direction = (player_Shoot.posShoot.transform.position - player_Shoot.nongSung.transform.position).normalized;
        transform.position = player_Shoot.posShoot.transform.position;
        rb.velocity = direction * player_Shoot.speedBullet * force;
    }

    void Update()
    {
        if (transform.position.y < limitY || transform.position.x > limitX || transform.position.x < -limitX)
        {
            Land();
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Platform" || other.GetComponent<Enemy>() || other.GetComponent<Petrol>() ||
            other.GetComponent<Boom>() || other.GetComponent<HopMau>())
        {
            Land();
        }
    }

    // The jet reacts only while a shell stays in it, so the shell lands on it one step later.
    void OnTriggerStay2D(Collider2D other)
    {
        if (other.GetComponent<JetEnemy>())
        {
            Land();
        }
    }

    void Land()
    {
        if (!gameObject.activeSelf)
        {
            return;
        }
        gameObject.SetActive(false);
        player_Shoot.checkBullet = true;
        player_Shoot.startShoot_Check = true;
        player_Shoot.out_bullet--;
    }
}
