using UnityEngine;

public class TargetableByMouse : MonoBehaviour
{
	/// <summary>
	/// OnMouseDown needs a Collider. The Alive on this object becomes the target.
	/// </summary>
	private void OnMouseDown()
	{
		// We inform the Controller that this character has been clicked to target it
		Controller.Instance.SetTarget(GetComponent<Alive>());
	}
}
