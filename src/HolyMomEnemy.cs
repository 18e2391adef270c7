/*
 * Shrinks holyMon's width toward the health fraction of an Enemy found at start, closing 0.15 per
 * second on damage and snapping back on healing.
 */
using UnityEngine;

public class HolyMomEnemy : MonoBehaviour {
	public GameObject holyMon;
	Enemy enemy;
	float healthLost;
	public float b;

	void Start () {
		enemy = FindObjectOfType<Enemy> ();	
	}
	
	// Update is called once per frame
	void Update () {
		if(enemy.currentHealth / 100 <= 1 - healthLost){
			healthLost += Time.deltaTime * 0.15f;
		}else{
			healthLost =  1 - enemy.currentHealth/100;
		}
		holyMon.transform.localScale = Vector2.Scale(new Vector2(1 - healthLost, 1),new Vector2(1,1));
	}
}
