/*
 * Clicking resumes the game: it restores normal time scale, closes the menu animation, clears the
 * pause flag, hides the music and SFX buttons, and lets clicks pass through the canvas group.
 */
using UnityEngine;
using UnityEngine.UI;

public class backgroundButton : MonoBehaviour
{
    public Button ButtonSFX;
    public Button ButtonMusic;
    public Animator Anim;
    public PauseMenuClick PMC;
    public CanvasGroup CanGrp;
	void Start ()
    {
		
	}
	
	void Update ()
    {
		
	}

    public void onClick()
    {
        Time.timeScale = 1;
        Anim.SetBool("isOpen", false);
        PMC.paused = false;
        ButtonMusic.gameObject.SetActive(false);
        ButtonSFX.gameObject.SetActive(false);
        CanGrp.blocksRaycasts = false;
    }

}
