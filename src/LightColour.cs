using UnityEngine;

public class LightColour : MonoBehaviour {

	private float redVal;//redness
	private GameObject player;
	// Use this for initialization
	void Start () {
		player = GameObject.FindGameObjectWithTag("Player");
		redVal = Rage.rage/255;
	}
	
	// Update is called once per frame
	void Update () {
		// White fades to red as rage rises: rage 0 gives white, and 255 gives pure red.
		redVal = 1-Rage.rage/255;
		Color tmpCol = Color.white;//get tmp temp var
		tmpCol.b = redVal;//set it
		tmpCol.g = redVal;//set it
		light.color = tmpCol;//backunder
	}
}
