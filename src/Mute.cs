/*
 * Toggles mute on click by setting the exposed "Volume" parameter of one mixer to -100 or 0 dB,
 * and of the second mixer too when sfx is set.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Audio;

public class Mute : MonoBehaviour {

	public bool Muted;
	public AudioMixer Mixer;
	public AudioMixer Mixer_1;
	public bool sfx;
	// Use this for initialization
	void Start () {
	
	}

	// Update is called once per frame
	void Update () {

	} 
	public void onClick(){
		Muted = !Muted;
		if (Muted == true) {

			Mixer.SetFloat ("Volume", -100f);
			if (sfx == true) {
				Mixer_1.SetFloat ("Volume", -100f);
			}
		} else {

			Mixer.SetFloat ("Volume", 0f);
			if (sfx == true) {
				Mixer_1.SetFloat ("Volume", 0f);
			}
		}

	}
}
