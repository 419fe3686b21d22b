/*
 * A pressable button that passes a chicken's press on to the slot machine's ButtonClick, with
 * click sounds and the buttonDown animator flag.
 */
using UnityEngine;

public class slotButtonController : MonoBehaviour {
    public BoxCollider ClickRegion;
    public Animator ButtonAnim;
    public slotMachineController Slot;
    AudioSource Audio;
    public AudioClip ClickUp;
    public AudioClip ClickDown;
    bool onButton;
    // Use this for initialization
    void Start () {
        ButtonAnim = GetComponent<Animator>();
        Audio = GetComponent<AudioSource>();
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    void OnTriggerEnter(Collider Other)
    {
        // The down click plays before the name check, so any collider that enters makes it sound.
        Audio.PlayOneShot(ClickDown);
        if (Other.name.Contains("Chicken") == false)
        {
            return;
        }
        onButton = true;
        ButtonAnim.SetBool("buttonDown", true);
        // Each entry by a chicken triggers one ButtonClick, so leaving and re-entering presses the
        // button again.
        Slot.ButtonClick();
    }

    void OnTriggerExit()
    {
        Audio.PlayOneShot(ClickUp);
        onButton = false;
        ButtonAnim.SetBool("buttonDown", false);
    }
}
