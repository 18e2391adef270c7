/*
 * Holds a health value, and counts as dead at zero or below.
 */
using UnityEngine;

public class Alive : MonoBehaviour
{
	public float health = 100;

	public bool IsDead
	{
		get { return health <= 0; }
	}
}
