/*
 * Any trigger entry advances the persistent day count, stores the current rage and reloads the
 * scene recorded in Awake.
 */
using UnityEngine;

public class reset : MonoBehaviour {
	private string levelName;
	void Awake(){
		levelName = Application.loadedLevelName;
	}
	void OnTriggerEnter(){
		transcendent trans = (transcendent)GameObject.Find("transcendent").GetComponent("transcendent");
		trans.daycount ++;
		trans.rage = Rage.rage;
		Application.LoadLevel(levelName);
	}
}
