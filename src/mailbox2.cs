/*
 * When the mailbox leaves every camera's view and its child trigger reports no paper delivered,
 * rage rises one step.
 */
using UnityEngine;

public class mailbox2 : MonoBehaviour {
	private bool paperDelivered;
	
	void OnBecameInvisible()
	{
		mailtrigger paperLand = (mailtrigger) transform.Find("trigger").GetComponent("mailtrigger");
		if(paperLand.paperDelivered == false){
			Rage.incrementRage();
			Debug.Log("nopaper4u ow");
		}
		
	}
}
