/*
 * When the player enters this trigger, rage rises one step and a bark clip plays.
 */
using UnityEngine;

public class DogTrigger : MonoBehaviour {
	public AudioClip woof;

	void OnTriggerEnter(Collider other){
		if(other.tag == "Player"){
			Rage.incrementRage();
			Debug.Log("Woof! ow");
			audio.clip = woof;
			audio.Play();
		}
	}


}
