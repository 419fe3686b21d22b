/*
 * A physical button: any entering collider plays the down click, but only one whose name contains
 * "Chicken" animates the press and asks the IAP controller to restore purchases.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

public class RestorePurchasesButton : MonoBehaviour 
{

	public IAPController IAP;
	public Animator ButtonAnim;
	AudioSource Audio;
	public AudioClip ClickUp;
	public AudioClip ClickDown;
	private bool onButton;
	void Start () 
	{
		ButtonAnim = GetComponent<Animator> ();
		Audio = GetComponent<AudioSource> ();
	}
	// Update is called once per frame
	void Update () 
	{
	
	}

	void OnTriggerEnter(Collider Other)
	{
		Audio.PlayOneShot (ClickDown);
		if (Other.name.Contains ("Chicken")) {
			onButton = true;
			ButtonAnim.SetBool ("buttonDown", true);
			IAP.RestorePurchases ();
		} 


	}
	/// <summary>
	/// Runs for any collider leaving, playing the up click and releasing the button.
	/// </summary>
	void OnTriggerExit()
	{
		Audio.PlayOneShot (ClickUp);
		onButton = false;
		ButtonAnim.SetBool ("buttonDown", false);
	}
}
