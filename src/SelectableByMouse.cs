using UnityEngine;

public class SelectableByMouse : MonoBehaviour
{
	/// <summary>
	/// OnMouseDown only fires if this object has a Collider.
	/// </summary>
	private void OnMouseDown()
	{
		// We inform the Controller that one of its char has been clicked
		Controller.Instance.SetSelectedChar(GetComponent<CharController>());
	}
}
