/*
 * A plane that flies left at 18 units per second and drops one bom prefab at zenBom when it passes
 * within 0.4 of the player's x. Its audio plays once for each play_Sound_Jet request while sound
 * is on. The audio is disabled when the game is paused or sound is off.
 */
using UnityEngine;

public class PhanLuc : MonoBehaviour
{
    public Transform zenBom;
    public GameObject bom;

    private GameObject player;

    private Player_Shoot player1;
    private float speed = 18;
    private Rigidbody2D rb;
    private Vector3 offset;
    /// <summary>
    /// Set to 1 after the drop and never reset here, so each plane drops at most one bomb.
    /// </summary>
    private int dem;
    private UI_Manager uI_manager;
    private AudioSource audi;
    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        player = GameObject.FindGameObjectWithTag("Player");
        audi = GetComponent<AudioSource>();
        
        player1 = FindObjectOfType<Player_Shoot>();
        uI_manager = FindObjectOfType<UI_Manager>();
    }

    // Update is called once per frame
    void Update()
    {
        if(UI_Home.sound_On == 1 && uI_manager.play_Sound_Jet && !player1.pauGame)
        {
            if(!audi.enabled)
            {
                audi.enabled = true;
            }
            audi.Play();
            // Clearing the shared request stops Play from restarting the clip every frame.
            uI_manager.play_Sound_Jet = false;
        }
        if(player1.pauGame)
        {
            audi.Pause();
        }
        if(UI_Home.sound_On == -1 || player1.pauGame)
        {
            // Because the source is turned off here, a later request has to re-enable it through
            // the check above.
            audi.enabled = false;
        }
        offset.Set(-1, 0, 0);
        offset = offset.normalized * speed * Time.deltaTime;
        rb.MovePosition(transform.position + offset);
        // The window is 0.8 wide. At 60 frames per second each step is 0.3, so the plane lands
        // inside it for at least two frames.
        if (transform.position.x > player.transform.position.x-0.4f)
        {
            if (transform.position.x < player.transform.position.x+0.4f && dem == 0)
            {
                dem = 1;
                Instantiate(bom, zenBom.position, zenBom.rotation);
            }
        }
    }
    private void OnTriggerEnter2D(Collider2D col)
    {
        if(col.gameObject.tag == "DestroyPlane")
        {
            gameObject.SetActive(false);
        }
    }
}
