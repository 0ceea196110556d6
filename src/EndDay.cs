/*
 * Moves anything that collides with this object to the exit transform's position.
 */
using UnityEngine;

public class EndDay : MonoBehaviour {
	public Transform exit;

	void OnCollisionEnter(Collision obj){
		obj.transform.position = exit.position;
		Debug.Log("Collided");
	}
}
