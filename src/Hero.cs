using UnityEngine;

public class Hero : MonoBehaviour
{			
	private CharController charController;
	private Alive alive;

	private void Start()
	{
		charController = GetComponent<CharController>();
		alive = GetComponent<Alive>();
	}

	/// Checks if the character is dead, in this case we don't want to do anything until we get a new command from the player
	/// <returns><c>true</c>, if dead, <c>false</c> otherwise.</returns>
	public bool IsDead()
	{
		return alive.IsDead;
	}

	/// Handling auto-targeting
	private void OnGotHit(Fighter attacker)
	{
		// The attacker must carry an Alive component.
		Alive aliveAttacker = attacker.GetComponent<Alive>();
		
		// The player's own command takes priority. Only strike back if no command was issued and
		// the attacker still lives.
		if(!charController.CommandIssued && !aliveAttacker.IsDead)
			charController.Command_Attack(aliveAttacker);
	}
}
