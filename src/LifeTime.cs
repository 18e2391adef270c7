/*
 * Destroys this object a seconds after its first Update call.
 */
using UnityEngine;

public class LifeTime : MonoBehaviour {

	public float  a;
	void Start () {
	
	}

	void Update () {
		Destroy(gameObject, a);
	}
}
