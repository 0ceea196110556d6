/*
 * Holds the static rage value, from 0 to 255, that other scripts read and raise. Start restores it
 * from the persistent transcendent object. incrementRage adds 10 while the total stays within 255;
 * otherwise it pins rage at 255 and flags death on pauseGG.
 */
using UnityEngine;

public class Rage : MonoBehaviour {
	public static float rage;
	private static float increment = 10;
	private static bool timetodie = false;

	void Start () {
		transcendent trans = (transcendent) GameObject.Find("transcendent").GetComponent("transcendent");
		rage = trans.rage;
	}

	public static bool incrementRage() {
		if(rage+increment <= 255) {
			rage+=increment;
			return true;
		}
		else {
			Debug.Log("nerps");
			rage = 255;
			timetodie = true;
			kill ();
			return false;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(timetodie){
			timetodie = false;
			pauseGG death = (pauseGG) GameObject.Find("pauseGG").GetComponent("pauseGG");
			death.death = true;
		}
	}

	static void kill(){
		pauseGG death = (pauseGG) GameObject.Find("pauseGG").GetComponent("pauseGG");
		death.death = true;
	}
}
