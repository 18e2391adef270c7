using UnityEngine;

/// <summary>
/// An enemy tank. Game_Manager_Level counts it while it lives; the player's shells and barrel
/// blasts wear its health down, and it fires pooled shells at the player.
/// </summary>
public class Enemy : MonoBehaviour
{
    public float currentHealth = 100;
    public float damage = 50;
    public float fireInterval = 3;
    // Seconds a shell takes to come down on the player.
    public float flightTime = 2;

    private Game_Manager_Level game_Manager_Level;
    private Player_Shoot player_Shoot;
    private PoolManager poolManager;
    private float timer;
    private bool dead;

    void Awake()
    {
        game_Manager_Level = FindObjectOfType<Game_Manager_Level>();
        poolManager = GetComponent<PoolManager>();
        game_Manager_Level.countEnemy++;
    }

    void Start()
    {
        player_Shoot = FindObjectOfType<Player_Shoot>();
    }

    void Update()
    {
        if (!player_Shoot.playerDie)
        {
            timer += Time.deltaTime;
        }
        if (timer >= fireInterval)
        {
            timer = 0;
            Fire();
        }
    }

    /// <summary>
    /// A hidden shell of the pool is reused first; the pool grows when every shell is out.
    /// </summary>
    void Fire()
    {
        GameObject shell = poolManager.GetObjPool(transform.position);
        if (shell == null)
        {
            shell = poolManager.RequestObjPool(transform.position);
        }
        shell.SetActive(true);
        // Aimed so that gravity brings it down on the player after flightTime.
        Vector3 distance = player_Shoot.transform.position - transform.position;
        shell.GetComponent<Rigidbody2D>().velocity = new Vector2(distance.x / flightTime, distance.y / flightTime - Physics2D.gravity.y * flightTime / 2);
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Bullet" || other.gameObject.tag == "Petrol")
        {
            currentHealth -= damage;
            if (currentHealth <= 0 && !dead)
            {
                dead = true;
                game_Manager_Level.countEnemy--;
                gameObject.SetActive(false);
            }
        }
    }
}
