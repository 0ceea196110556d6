/*
 * Draws a rage meter near the bottom centre of the screen from the shared static Rage.rage. Update
 * plays a hurt sound on each rage change and picks the fill texture, then OnGUI draws the meter.
 */
using UnityEngine;

public class Bar : MonoBehaviour {
	public Texture2D empty;
	public Texture2D full;
	public Texture2D texAlt;
	public AudioSource ouch;
	
	private Texture2D fillBar;
	private float prog;
	
	private float screenX = Screen.width;
	private float screenY = Screen.height;
	private Rect bar = new Rect(20, 40, 200, 50);
	
	private float prevRage = Rage.rage;
	
	// Update is called once per frame
	void Update () {
		if(prevRage != Rage.rage){
			prevRage = Rage.rage;
			ouch.Play();
		}
		//Set it to a percentage of the rage bar
		prog = Rage.rage/255;
		if(prog>=0.9){
			fillBar = texAlt;
			Debug.Log("Really angry!!");
		}else{
			fillBar = full;
		}
	}
	
	void OnGUI(){
		
		GUI.BeginGroup (new Rect (((screenX/2)-(bar.width/2)), screenY - bar.height - bar.y, bar.width, bar.height));
		GUI.Box (new Rect (0, 0, bar.width, bar.height), empty);
		
		// This group clips the full-width fill box, so rage 127.5 gives prog 0.5 and shows 100 of
		// the 200 pixels.
		GUI.BeginGroup (new Rect (0, 0, bar.width * prog, bar.height));
		GUI.Box (new Rect (0, 0, bar.width, bar.height), fillBar);
		GUI.EndGroup ();
		GUI.EndGroup ();
		
	}
}
