using UnityEngine;

/// <summary>
/// Sends the enemy jet again once it has been gone for the delay. JetEnemy sets timer back to 0
/// whenever the jet goes.
/// </summary>
public class CuuTro : MonoBehaviour
{
    public GameObject jetEnemy;
    public float delay = 3;
    [HideInInspector]
    public float timer;

    void Update()
    {
        timer += Time.deltaTime;
        if (!jetEnemy.activeSelf && timer > delay)
        {
            jetEnemy.SetActive(true);
        }
    }
}
