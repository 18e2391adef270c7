/*
 * Explodes when hit by a Bullet, Petrol or Boom object. It enables its circle collider, shows boom
 * and hides its own sprite. After 0.6 seconds it hides both boom and itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Petrol : MonoBehaviour
{
    public GameObject boom;
    private CircleCollider2D cir;
    
    void Start()
    {
        cir = GetComponent<CircleCollider2D>();
    }
    private void OnTriggerEnter2D(Collider2D other) 
    {
        if (other.gameObject.tag == "Bullet" || other.gameObject.tag == "Petrol" || other.gameObject.tag == "Boom") 
        {
            cir.enabled = true;  
            boom.SetActive(true);
            gameObject.GetComponent<SpriteRenderer>().enabled = false;
            // A second hit within 0.6 seconds starts another wait. Deactivating the object ends
            // any coroutines still pending.
            StartCoroutine(WaitTime());

        }
    }
    IEnumerator WaitTime()
    {
        yield return new WaitForSeconds(0.6f);
        boom.SetActive(false);
        gameObject.SetActive(false);
    }
}
