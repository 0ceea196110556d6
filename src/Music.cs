/*
 * Starts three looping tracks together with only the calm one audible, then crossfades them as
 * rage rises. Once rage exceeds medThr, apart from exactly angryThr, fading latches on. Each frame
 * then moves 0.01 of volume from calm to medium, and after that from medium to angry.
 */
using UnityEngine;

public class Music : MonoBehaviour {

	public AudioSource calm;
	public AudioSource med;
	public AudioSource angry;
	bool fading;
	
	int medThr = 130;
	int angryThr = 180;

	void Start () {
		calm.Play();
		med.Play();
		angry.Play();

		calm.volume = 1f;
		med.volume = 0;
		angry.volume = 0;

		calm.loop = true;
		med.loop = true;
		angry.loop = true;

	}
	
	// Update is called once per frame
	void Update () {
		if(Rage.rage > medThr && Rage.rage < angryThr && fading == false){
			fading = true;
		}
		else if(Rage.rage > angryThr && fading == false){
			fading = true;
		}

		if(fading == true){
			if(calm.volume != 0){
				fadeMed();
			}

			else if(med.volume != 0){
				fadeAngry ();
			}

		}

	}

	void fadeMed(){
		if(calm.volume != 0){
			calm.volume -= .01f;
			med.volume += .01f;
		}
	}

	void fadeAngry(){
		if(med.volume != 0){
			med.volume -= .01f;
			angry.volume += .01f;
		}
	}
}
