/*
 * Toggles a pause menu on click: opening freezes game time, shows the three option buttons and
 * lets the canvas group take clicks, and closing undoes each of these.
 */
using UnityEngine;
using UnityEngine.UI;

public class PauseMenuClick : MonoBehaviour {

	public Animator Anim;
	public bool paused = false;
	public Button ButtonSFX, ButtonMusic, ButtonBackground;
	public CanvasGroup cgrp;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void onClick(){
		// The animator is given the new state before paused flips, so it uses the negated old
		// value.
		Anim.SetBool ("isOpen", !paused);
		paused = !paused;
	if (paused == true) {
			Time.timeScale = 0;
		ButtonMusic.gameObject.SetActive (true);
		ButtonSFX.gameObject.SetActive (true);
		ButtonBackground.gameObject.SetActive (true);
		cgrp.blocksRaycasts = true;
	} else {
		Time.timeScale = 1;
		ButtonMusic.gameObject.SetActive (false);
		ButtonSFX.gameObject.SetActive (false);
		ButtonBackground.gameObject.SetActive (false);
			cgrp.blocksRaycasts = false;
	}



	}
}
