/*
 * Sets roTank on the Player_Shoot found at start when this trigger touches an object tagged
 * Check_Rotation_Tank. Nothing here sets it back to false.
 */
using UnityEngine;
using UnityEngine.UI;

public class Check_Limit_Rotation_gun : MonoBehaviour
{
    [HideInInspector]
    public bool rotationTank;
    private Player_Shoot player_Shoot;
    void Start()
    {
        player_Shoot = FindObjectOfType<Player_Shoot>();
    }
    private void OnTriggerEnter2D(Collider2D other) 
    {
        if (other.gameObject.tag == "Check_Rotation_Tank")
        {
            player_Shoot.roTank = true;
        }
    }
}
