/*
 * Survives scene loads to carry the day count, deliveries and rage between levels. Waking in
 * level1 adds a day, and while level1 is loaded it rewrites the day and delivery labels each
 * frame.
 */
using UnityEngine;

public class transcendent : MonoBehaviour {
	public int daycount = 1;
	public int mailcount;
	private TextMesh dayText;
	private TextMesh mailText;
	public float rage;
	
	void Awake () {
		DontDestroyOnLoad(this);
		if(Application.loadedLevelName == "level1"){
		daycount ++;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(Application.loadedLevelName == "level1"){
		dayText = (TextMesh) GameObject.Find("gui_day").GetComponent("TextMesh");
		dayText.text = "Day " + daycount;
		mailText = (TextMesh) GameObject.Find("gui_mail").GetComponent("TextMesh");
		mailText.text = "Delivered:" + mailcount;
		}
	}
}
