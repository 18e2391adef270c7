using UnityEngine;

public class Boom2 : MonoBehaviour
{
    private CircleCollider2D cir;
    private float timer;
    // Start is called before the first frame update
    void Start()
    {
        cir = GetComponent<CircleCollider2D>();
        // The timer starts at 5, so the radius change waits until a fuel barrel resets it.
        timer = 5;
    }

    // Update is called once per frame
    void Update()
    {
        timer += Time.deltaTime;
        // The blast radius grows to 5 only in the 0.9 to 1 s window after a barrel touches.
        if(timer <= 1 && timer >= 0.9f)
        {
            cir.radius = 5;
        }
    }
    private void OnTriggerEnter2D(Collider2D col)
    {
        if(col.gameObject.tag =="Petrol")
        {
            timer = 0;
        }
    }
}
