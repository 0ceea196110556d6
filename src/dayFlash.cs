using UnityEngine;

public class dayFlash : MonoBehaviour {

	private TextMesh dayFlasht;
	private int currentDay;
	private int transDay;
	private float shownTime = -1f;


	// Use this for initialization
	void Start () {
		dayFlasht = (TextMesh) GameObject.Find("gui_dayFlash").GetComponent("TextMesh");
	}
	
	// Update is called once per frame
	void FixedUpdate () {
		// Run in FixedUpdate, so the day banner is checked at a fixed rate.
		transcendent trans = (transcendent)GameObject.Find("transcendent").GetComponent("transcendent");
		transDay = trans.daycount;
		// Counts up one day per step until it matches daycount, showing the banner each time.
		if(currentDay < transDay){
			currentDay ++;
			dayFlasht.text = "Day " + currentDay;
			dayFlasht.renderer.enabled = true;
			shownTime = Time.time;
		}
		// Hides the banner once a second has passed; a shownTime of -1 means no banner is showing.
		if(shownTime+1f < Time.time && shownTime != -1){
			dayFlasht.renderer.enabled = false;
			shownTime = -1;
		}
	}
}
