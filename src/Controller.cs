using UnityEngine;

public class Controller : MonoBehaviour
{
	public static Controller Instance;
	private CharController selectedChar;

	private void Awake()
	{
		Instance = this;
	}

	public void SetSelectedChar(CharController c)
	{
		selectedChar = c;
		c.SendMessage("OnSelected");
	}

	/// <summary>
	/// The target flashes, and the selected character, if any, attacks it.
	/// </summary>
	public void SetTarget(Alive a)
	{
		a.SendMessage("OnTargeted");
		if (selectedChar != null)
			selectedChar.Command_Attack(a);
	}
}
