/*
 * An enemy jet that moves each frame along (moveX, moveY) at speed. A bullet sends it diving with
 * smoke. Landing on a Platform shows the boom, enables the circle collider and starts a timer.
 * Shortly after landing, it teleports to point1 and heads left again. DestroyPlane and ZenPlane
 * deactivate it and pick the heading it uses when it is next active.
 */
using UnityEngine;

public class JetEnemy : MonoBehaviour
{
    public GameObject smoke;

    public GameObject boom;
    public Sprite jetEnemyDie;
    public Sprite jetEnemyInvisibility;
    public Sprite jetEnemyRevival;

    public Transform point1;

    private Vector3 offset;
    private int moveX = -1;
    private int moveY = 0;
    private Rigidbody2D rb;
    private float speed = 5;
    /// <summary>
    /// Cleared on landing. Nothing here sets it back, so timer keeps growing after the revival
    /// window.
    /// </summary>
    private bool check = true;
    CuuTro cuuTro;
    private float timer;

    private CircleCollider2D circleCol;
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        circleCol = GetComponent<CircleCollider2D>();
        cuuTro = FindObjectOfType<CuuTro>();
        speed = 5;
    }

    void Update()
    {
        offset.Set(moveX,moveY,0);
        // Normalising keeps each step at speed times frame time in any direction. After a hit,
        // (-1, -5) becomes about (-0.196, -0.981), a mostly downward dive.
        offset = offset.normalized * speed * Time.deltaTime;
        rb.MovePosition(transform.position + offset);

        if(!check)
        {
            timer += Time.deltaTime;
        }
        //revival; a long frame that steps past the window still revives the jet once
        if(timer >= 0.2f && timer - Time.deltaTime <= 0.3f)
        {
            // The test passes for every frame whose previous timer value was at most 0.3. With
            // 0.05 second frames, the reset runs at 0.2, 0.25, 0.3 and 0.35.
            transform.position = point1.position;
            moveX = -1;
            moveY = 0;
            rb.isKinematic = true;
            boom.SetActive(false);
            cuuTro.timer = 0;
            circleCol.enabled = false;
            smoke.SetActive(false);
            gameObject.GetComponent<SpriteRenderer>().sprite = jetEnemyRevival;
        }
        //Limit rotation
        transform.localScale = Vector2.Scale(new Vector2(moveX*-1, 1), new Vector2(1, 1));
    }

    private void OnTriggerStay2D(Collider2D col)
    {
        if(col.gameObject.tag =="DestroyPlane")
        {
            // The new moveX only takes effect when something reactivates the jet, since Update
            // stops while it is inactive.
            gameObject.SetActive(false);
            moveX = 1;
            cuuTro.timer = 0;
        }
        if(col.gameObject.tag =="ZenPlane")
        {
            gameObject.SetActive(false);
            moveX = -1;
            cuuTro.timer = 0;
        }
        if(col.gameObject.tag=="Bullet")
        {
            // OnTriggerStay2D repeats this every frame the bullet overlaps, not just once.
            gameObject.GetComponent<SpriteRenderer>().sprite = jetEnemyDie;
            rb.isKinematic = false;
            moveY = -5;
            smoke.SetActive(true);
        }
    }
    private void OnTriggerEnter2D(Collider2D col)
    {
        if(col.gameObject.tag =="Platform")
        {
            moveY = 0;
            // This also sets timer to 0, so the revival window is measured from the landing.
            boom.SetActive(true);
            circleCol.enabled = true;
            check = false;
            gameObject.GetComponent<SpriteRenderer>().sprite = jetEnemyInvisibility;
            timer = 0;
        }
    }
}
