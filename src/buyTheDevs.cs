/*
 * A pressable button that starts the subscription purchase on the IAP controller when a chicken
 * steps onto it.
 */
using UnityEngine;
using UnityEngine.UI;

public class buyTheDevs : MonoBehaviour {

    public Animator ButtonAnim;
    AudioSource Audio;
    public AudioClip ClickUp;
    public AudioClip ClickDown;
    public IAPController IAP;
    bool onButton;
    public int Amount = 1000;
    // Use this for initialization
    void Start()
    {
        ButtonAnim = GetComponent<Animator>();
        Audio = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {

    }
    void OnTriggerEnter(Collider Other)
    {
        // The down click sounds for every collider; the purchase runs only for objects whose name
        // contains "Chicken".
        Audio.PlayOneShot(ClickDown);
        if (Other.name.Contains("Chicken") == false)
        {
            return;
        }
        onButton = true;
        ButtonAnim.SetBool("buttonDown", true);
      
       IAP.BuySubscription();

    }

    /// <summary>
    /// Any collider that leaves lifts the button and plays the up click, chicken or not.
    /// </summary>
    void OnTriggerExit()
    {
        Audio.PlayOneShot(ClickUp);
        onButton = false;
        ButtonAnim.SetBool("buttonDown", false);
    }
}
