/*
 * A pressable button that starts the consumable purchase on the IAP controller each time a chicken
 * steps onto it, with the same clicks and animation as the other buttons.
 */
using UnityEngine;
using UnityEngine.UI;

public class buyMoneyBtnController : MonoBehaviour {

    public IAPController IAP;

    public Animator ButtonAnim;
    AudioSource Audio;
    public AudioClip ClickUp;
    public AudioClip ClickDown;
    bool onButton;
    public float price = 5;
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
        // Any collider plays the click, but only objects whose name contains "Chicken" press the
        // button and buy.
        Audio.PlayOneShot(ClickDown);
        if (Other.name.Contains("Chicken") == false)
        {
            return;
        }
        onButton = true;
        ButtonAnim.SetBool("buttonDown", true);
       
        IAP.BuyConsumable();

    }

    void OnTriggerExit()
    {
        Audio.PlayOneShot(ClickUp);
        onButton = false;
        ButtonAnim.SetBool("buttonDown", false);
    }
}
