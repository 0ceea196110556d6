using UnityEngine;

public class mailtrigger : MonoBehaviour {
	public bool paperDelivered;

	void OnTriggerEnter(Collider other){
		// Each box takes one delivery: only the player's first entry counts a paper.
		if(other.tag == "Player" && paperDelivered == false){
			paperDelivered = true;
			transcendent trans = (transcendent)GameObject.Find("transcendent").GetComponent("transcendent");
			trans.mailcount ++;
		}
	}
}
