/*
 * Scales holyMon's width to the Player_Shoot's playerHeal fraction, shrinking 0.15 per second
 * after damage and jumping back up on healing.
 */
using UnityEngine;

public class HolyMomPlayer : MonoBehaviour {
	public GameObject holyMon;
	float healthLost;
	private Player_Shoot player;
	
	void Start () {
		 player = FindObjectOfType<Player_Shoot>();
	}
	
	void Update () {
		if(player.playerHeal / 100 <= 1 - healthLost){
			healthLost += Time.deltaTime * 0.15f;
		}else{
			healthLost =  1 - player.playerHeal/100;
		}
		holyMon.transform.localScale = Vector2.Scale(new Vector2(1 - healthLost, 1),new Vector2(1,1));
	}
}
