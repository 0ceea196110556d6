using UnityEngine;

public class Dog : MonoBehaviour {

	public enum states {SITTING = 0, PATROLLING = 1, CHASING = 2}
	public float speed = 2f;
	public Vector3 endPos;
	
	public float angrySpeed = 4f;
	public states initialState = states.PATROLLING;

	public float leashLength = 20f; //How ever long the dog's leash is
	public int angryThreshold = 100; //The level of rage above which the dog gets angry
	public int calmThreshold = 50; //The level of rage below which the dog sits

	public AudioSource chasingNoise;
	public AudioSource patrollingNoise;
	public AudioSource sittingNoise;

	private GameObject player;
	
	private Vector3 startPos; //Position where it spawns
	private bool moveRight; //If tru then move right from spawn point. If false then move left from spawn point.
	private states currentState;
	private bool lockState; //Used to stop any double triggering
	private Vector3 baseTransformation;

	public Animator animator;
	// Use this for initialization
	void Start () {
		player = GameObject.FindGameObjectWithTag("Player");
		currentState = initialState;
		startPos = gameObject.transform.position;
		baseTransformation = transform.localScale;

		// Patrol runs between endPos and startPos; moveRight holds the current heading.
		if(startPos.x > endPos.x){
			moveRight = false;
		}else{
			moveRight = true;
		}

		animator = GetComponent<Animator>();
		//Setup for the patrolling state
		if(currentState == states.PATROLLING){
			neutralState();
			patrollingNoise.Play();
			enterPatrolling();
		}
	}
	
	// Update is called once per frame
	void Update () {
		// lockState is set when the leash snaps the dog back, and after that stateManager never
		// runs again.
		if(!lockState){
			stateManager ();
		}
		// The state's behaviour runs every frame, even when stateManager is skipped.
		switch(currentState){
		case states.CHASING:
			chasingState();
			break;
		case states.PATROLLING:
			patrollingState();
			break;
		case states.SITTING:
			sittingState();
			break;
		}

	}

	//Method to handle the walking between 2 points state
	void patrollingState(){
		//Handle moving right
		if(moveRight){
			//If it has hit the right endpoint then move the other way
			if(transform.position.x > startPos.x){
				moveRight = false;
				Vector3 dogTransformation = transform.localScale;
				// Negating scale.x mirrors the sprite so it faces the new heading.
				dogTransformation.x = (dogTransformation.x*-1);
				transform.localScale = dogTransformation;
			}else{
				transform.Translate(new Vector3(speed*Time.deltaTime, 0, 0)); //If it hasnt hit the endpoint then keep walking
			}
		}else{ //Handle walking to the left
			if(transform.position.x < endPos.x){ //If it has hit the left point then turn around
				moveRight = true;
				Vector3 dogTransformation = transform.localScale;
				dogTransformation.x = (dogTransformation.x*-1);
				transform.localScale = dogTransformation;
			}else{
				transform.Translate(new Vector3(-1*speed*Time.deltaTime, 0, 0)); //If it hasnt hit the left endpoint then keep going left
			}

		}
	}
	//Method to handle the chasing the player state
	void chasingState(){
		//Stop it from running off forever. There is a way to "lime" it, whiich is to stop its pursuit.
		if(startPos.x+leashLength < transform.position.x){
			lockState = true;
			currentState = states.PATROLLING;
			neutralState();
			enterPatrolling();
			// Sets the sounds and the animator by hand, since stateManager will not run again while
			// lockState holds.
			chasingNoise.Stop();
			patrollingNoise.Play();
			animator.SetInteger("dogState",(int)states.PATROLLING);
			Vector3 dogTransformation = transform.localScale;
			dogTransformation.x = (dogTransformation.x*-1);
			transform.localScale = dogTransformation;
			return;
		}
		//Move towards the player
		if(player.transform.position.x > transform.position.x){
			transform.Translate(new Vector3(angrySpeed*Time.deltaTime, 0, 0));
			moveRight = false;
		}else if(player.transform.position.x <= transform.position.x){
			transform.Translate(new Vector3(-1*angrySpeed*Time.deltaTime, 0, 0));
			moveRight = true;
		}


		// Flips only when the facing doesn't match, so the sprite doesn't flicker from frame to
		// frame.
		if(moveRight){
			if(transform.localScale.x < 0){
				Vector3 dogTransformation = transform.localScale;
				dogTransformation.x = (dogTransformation.x*-1);
				transform.localScale = dogTransformation;
			}

		}else if (!moveRight){ //Right facing means that it is looking towards negative x
			if(transform.localScale.x > 0){
				Vector3 dogTransformation = transform.localScale;
				dogTransformation.x = (dogTransformation.x*-1);
				transform.localScale = dogTransformation;
			}
		}
	}
	//Method to handle the sitting state
	void sittingState(){
		// Turns the sitting dog to face the player, flipping once each time the player crosses it.
		if(player.transform.position.x > transform.position.x && !moveRight){
			moveRight = true;
			Vector3 dogTransformation = transform.localScale;
			dogTransformation.x = (dogTransformation.x*-1);
			transform.localScale = dogTransformation;
		}else if(player.transform.position.x <= transform.position.x && moveRight){
			moveRight = false;
			Vector3 dogTransformation = transform.localScale;
			dogTransformation.x = (dogTransformation.x*-1);
			transform.localScale = dogTransformation;
		}		
	}
	//Handles behavoiur when it comes out of the other two states
	void enterPatrolling(){
		// At or right of endPos the heading becomes rightward, and the flip matches the sprite to
		// it.
		if(transform.position.x >= endPos.x){
			moveRight = true;
			Vector3 dogTransformation = transform.localScale;
			dogTransformation.x = (dogTransformation.x*-1);
			transform.localScale = dogTransformation;
		}
	}
	//Method to reset it to a neutral state for use when it transitions between states
	void neutralState(){
		// Restores the spawn scale and leftward heading, so each new state starts from a known
		// facing.
		transform.localScale = baseTransformation;
		moveRight = false;
	}

	//Method to handle transition between states, which are: sitting (calm) , patrolling, and chasing the player
	void stateManager(){
		states nextState = currentState;

		//Handle transition 
		if(Rage.rage > angryThreshold){
			nextState = states.CHASING;
		}else if(Rage.rage < calmThreshold){
			nextState = states.SITTING;
		}else{
			nextState = states.PATROLLING;
		}

		//Setup for a new state if a transition if one occurs.
		if(nextState != currentState){
			// Every sound is stopped first so that only the new state's sound plays.
			neutralState();
			patrollingNoise.Stop();
			sittingNoise.Stop();
			chasingNoise.Stop();
			switch(nextState){
			case states.PATROLLING:
				patrollingNoise.Play();
				enterPatrolling();
				break;
			case states.SITTING:
				sittingNoise.Play();
				Debug.Log ("Sitting noise");
				break;
			case states.CHASING:
				chasingNoise.Play();
				break;
			}
			currentState = nextState;
			// The animator's dogState integer matches the enum values: 0 sits, 1 patrols, 2
			// chases.
			animator.SetInteger("dogState",(int)currentState);
			Debug.Log (currentState);
		}
	}
}
