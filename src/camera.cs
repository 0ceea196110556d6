/*
 * Scrolls the camera rightward at the player's moveSpeed, doubling that speed while speedLocked is
 * set, and plays a bike clip. Start reads the speed once from the player's playerscript2 and lines
 * the camera up with the player's x.
 */
using UnityEngine;

public class camera : MonoBehaviour {
    private GameObject player;
    public AudioClip bikeLoop;
	private float speed;
	public bool speedLocked;

    void Start()
    {
		audio.clip = bikeLoop;
		audio.Play ();
		audio.volume = .4f;
        player = GameObject.FindGameObjectWithTag("Player");
        playerscript2 scriptSpeed = (playerscript2)player.GetComponent("playerscript2");
        speed = scriptSpeed.moveSpeed;
        transform.position = new Vector3(player.transform.position.x, transform.position.y, transform.position.z);
    }
    void Update () {
		if(!speedLocked){
        transform.Translate(Vector3.right * (speed * (Time.deltaTime)));
		}else{
			transform.Translate(Vector3.right * ((speed*2) * Time.deltaTime));
		}
	}
}
