/*
 * Switches a flower among three looks as rage rises: pretty up to roseThreshold, rose up to
 * thornThreshold, and thorn above that. Update works out the state from Rage.rage each frame, and
 * enterState toggles the child objects and colliders only when the state changes. In the rose
 * state a trigger launches the player upward, and in the thorn state a solid collider launches the
 * player harder; both also raise rage.
 */
using UnityEngine;

public class Flower : MonoBehaviour {

	public enum state {PRETTY = 0, ROSE = 1, THORN = 2}
	private state currentState;
	public GameObject pretty, rose, thorn;
	public BoxCollider Thorncollider;
	public CapsuleCollider roseTrigger;
	public int roseThreshold = 50;
	public int thornThreshold = 150;
	public float launchHeight = 6f;

	// Use this for initialization
	void Start () {
		// currentState starts at its default value PRETTY, so this applies that state's setup
		// before any change can be detected.
		enterState();
	}
	
	// Update is called once per frame
	void Update () {
		stateManager();
	}
	//Method to handle the activation of states
	void enterState(){
		if(currentState == state.PRETTY){
			roseTrigger.enabled = false;
			collider.enabled = false;
			rose.SetActive(false);
			thorn.SetActive (false);
			pretty.SetActive (true);
		}else if (currentState == state.ROSE){
			roseTrigger.enabled = true;
			collider.enabled = false;
			rose.SetActive(true);
			thorn.SetActive(false);
			pretty.SetActive (false);
		}else if (currentState == state.THORN){
			roseTrigger.enabled = false;
			collider.enabled = true;
			rose.SetActive(false);
			thorn.SetActive(true);
			pretty.SetActive (false);
		}		
	}
	//Method to handles the transition between states
	void stateManager(){
		state nextState;
		// With the default thresholds, rage 50 stays pretty, 60 is rose and 160 is thorn.
		if(Rage.rage <= roseThreshold){
			nextState = state.PRETTY;
		}else if (Rage.rage > roseThreshold && Rage.rage <= thornThreshold){
			nextState = state.ROSE;
		}else{
			nextState = state.THORN;
		}

		if(nextState != currentState){
			currentState= nextState;
			enterState();
		}
	}

	void OnTriggerEnter(Collider other){ //only for rose
		GameObject player = GameObject.FindWithTag("Player");
		if(currentState == state.ROSE && other.tag == "Player" && tag == "flower"){
			Debug.Log ("Rose ow");
			player.rigidbody.velocity = new Vector3(0, launchHeight, 0);
			Rage.incrementRage();
		}
	}
	void OnCollisionEnter(Collision other){ //only for thorn
		GameObject player = GameObject.FindWithTag("Player");
		if(currentState == state.THORN && other.collider.tag == "Player" && tag == "flower"){
			player.rigidbody.velocity = new Vector3(0, 14, 0);
			Debug.Log ("Thorn ow");
			Rage.incrementRage();
		}
	}



}
