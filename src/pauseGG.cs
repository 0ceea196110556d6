/*
 * Runs pausing and the game-over screen. Escape toggles Time.timeScale between 0 and 1 and shows
 * or hides the pause text. Other scripts set death; the next Update clears it, freezes time,
 * resets the stored rage and shows the day and paper totals. After that, Return restores time,
 * destroys the persistent transcendent object and loads the menu.
 */
using UnityEngine;

public class pauseGG : MonoBehaviour {
	bool paused;
	TextMesh pauseTXT;
	TextMesh escTXT;
	TextMesh GOTXT;
	TextMesh GOpTXT;
	TextMesh GOdTXT;
	TextMesh day;
	TextMesh papers;
	TextMesh main;
	public bool death;
	bool canQuit;

	void Start () {
		pauseTXT = (TextMesh) GameObject.Find("gui_pause").GetComponent("TextMesh");
		escTXT = (TextMesh) GameObject.Find("gui_esc").GetComponent("TextMesh");
		GOTXT = (TextMesh) GameObject.Find("gui_GO").GetComponent("TextMesh");
		GOdTXT = (TextMesh) GameObject.Find("gui_GOday").GetComponent("TextMesh");
		GOpTXT = (TextMesh) GameObject.Find("gui_GOpap").GetComponent("TextMesh");
		day = (TextMesh) GameObject.Find("gui_day").GetComponent("TextMesh");
		papers = (TextMesh) GameObject.Find("gui_mail").GetComponent("TextMesh");
		main = (TextMesh) GameObject.Find("gui_main").GetComponent("TextMesh");	
	}
	
	void Update () {
		if(Input.GetKeyDown("escape")){
			if(paused == false){
				Time.timeScale = 0;
				paused = true;
				pauseTXT.renderer.enabled = true;
				escTXT.renderer.enabled = true;
			}else{
				Time.timeScale = 1;
				paused = false;
				pauseTXT.renderer.enabled = false;
				escTXT.renderer.enabled = false;
			}
		}
		if(death == true){
			// Clearing the flag here makes the setup run once per death signal, while canQuit
			// keeps the screen waiting for Return.
			death = false;
			canQuit = true;
			Time.timeScale = 0;
			day.renderer.enabled = false;
			papers.renderer.enabled = false;
			transcendent trans = (transcendent)GameObject.Find("transcendent").GetComponent("transcendent");
			// Zeroing the stored rage means that Rage.Start reads 0 after the next scene load.
			trans.rage = 0;
			GOTXT.renderer.enabled = true;
			GOpTXT.renderer.enabled = true;
			GOpTXT.text = "Papers Delivered: " + trans.mailcount;
			GOdTXT.renderer.enabled = true;
			GOdTXT.text = "Day Reached: " + trans.daycount;
			main.renderer.enabled = true;
		}
		if(canQuit){
		if(Input.GetKeyDown("return")){
			Time.timeScale = 1;
			Destroy(GameObject.Find("transcendent"));
			Application.LoadLevel("menu");
		}
		}
	}
}
