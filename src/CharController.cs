using UnityEngine;

public class CharController : MonoBehaviour
{
	/// <summary>
	/// True once this character has been given a command; Hero then leaves auto-targeting alone.
	/// </summary>
	[HideInInspector]
	public bool CommandIssued;
	private Fighter fighter;

	private void Awake()
	{
		fighter = GetComponent<Fighter>();
	}

	public void Command_Attack(Alive target)
	{
		CommandIssued = true;
		fighter.Attack(target);
	}
}
