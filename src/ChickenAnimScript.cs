using UnityEngine;
using System.Collections.Generic;

public class ChickenAnimScript : MonoBehaviour {
	public AudioSource Audio;
	public List<AudioClip> GluckClips;
	public Animator Anim;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	/// <summary>
	/// Anim needs a trigger parameter named "flap".
	/// </summary>
	public void flap(){
		Random.Range(0,GluckClips.Count);
		Anim.SetTrigger ("flap");
	}
}
