/*
 * Starts the looping propeller sound at once when the current mission has a nonzero initial speed,
 * otherwise after one second.
 */
using UnityEngine;

public class AudioProp : MonoBehaviour {
	
	public AudioSource AudioStartProp;
	public AudioSource AudioLoopProp;
	public bool isLoopProp;
		
	void Start () {

		if (Config.currentMISSION.initSpeed!=0) {
			PlayLoopProp();
		} else {
			isLoopProp = false;
			Invoke("PlayLoopProp",1f);
		}
	}
	public void PlayLoopProp() {
		isLoopProp = true;
		AudioLoopProp.Play();
	}
}
