using UnityEngine;

public class Fighter : MonoBehaviour
{
	public float damage = 10;

	/// Lowers the target's health and tells it who struck it, so it can strike back.
	public void Attack(Alive target)
	{
		target.health -= damage;
		target.SendMessage("OnGotHit", this);
	}
}
