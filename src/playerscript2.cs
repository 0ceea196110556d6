/*
 * Moves the player right each frame and keeps the player within a window around the main camera.
 * Running more than 6 units ahead sets speedLocked on both the player and the camera, which stops
 * the sprint and doubles the camera's speed. Falling 12 units behind flags death on pauseGG.
 * Horizontal input halves or doubles moveSpeed, and Jump sets an upward velocity while the player
 * is grounded.
 */
using UnityEngine;

public class playerscript2 : MonoBehaviour {

	public float moveSpeed = 10;
	public float jumpHeight = 10;
	private bool isFalling = false;
    private float speed;
    private bool speedLocked = false;
    private Camera camera;
    public AudioClip jumpAudio;

	void Start () {
        speed = moveSpeed;
        camera = Camera.main;
	}
	
	void Update () {
        if (transform.position.x >= camera.transform.position.x + 6)
        {
            speedLocked = true;
            camera cameraSpeed = (camera)camera.GetComponent("camera");
            cameraSpeed.speedLocked = true;
        }
        else
        {
            speedLocked = false;
            camera cameraSpeed = (camera)camera.GetComponent("camera");
            cameraSpeed.speedLocked = false;
        }

        if (transform.position.x <= camera.transform.position.x - 12)
        {
            pauseGG death = (pauseGG)GameObject.Find("pauseGG").GetComponent("pauseGG");
            death.death = true;
        }

        
        speed = moveSpeed;
        if (Input.GetButton("Horizontal"))
        {
            if (Input.GetAxis("Horizontal") < 0)
                speed = moveSpeed / 2;
            // Sprint applies only on the ground and when not locked. With moveSpeed 10 the player
            // then moves 20 units per second, while holding left gives 5.
            if ((Input.GetAxis("Horizontal") > 0) && !speedLocked && !isFalling)
                speed = moveSpeed * 2;
        }

        transform.Translate(Vector3.right * (speed * (Time.deltaTime)));
        // Handle Jump
        if (Input.GetButton("Jump") && !isFalling)
        {
			audio.clip = jumpAudio;
			audio.Play();
            isFalling = true;
            rigidbody.velocity = new Vector3(0, jumpHeight, 0);
        }
		
	}
	
	void OnCollisionStay(Collision collisionInfo){	//When the player hits the ground...
			isFalling = false;						//It means that he/she is not in the air.
	}

    void OnBecameInvisible()
    {
        pauseGG death = (pauseGG)GameObject.Find("pauseGG").GetComponent("pauseGG");
        death.death = true;
    }
}
