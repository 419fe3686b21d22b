/*
 * A share button: when a chicken steps on it, it posts a link with the player's record through the
 * Facebook SDK. In the callback it pays eight cookies through the chest controller, once per save,
 * then sets usedFBShare and writes "save.xml".
 */
using Facebook.Unity;
using UnityEngine;
using UnityEngine.UI;

public class FacebookButtonController : MonoBehaviour
{
	// Use this for initialization
    Animator ButtonAnim;
    AudioSource Audio;
    public AudioClip ClickDown;
    public AudioClip ClickUp;
    bool onButton;
    public ChestButtonController ButtonController;

    void Start ()
    {
        ButtonAnim = GetComponent<Animator>();
        Audio = GetComponent<AudioSource>();
        // The SDK is initialised in Start so that ShareLink can be used when a chicken presses the
        // button.
        Facebook.Unity.FB.Init();
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    void ShareCallback(IShareResult result)
    {
       
            // A cancelled or failed share only logs; the reward branch is reached only when the
            // result carries no error and no PostId.
            if (result.Cancelled || !string.IsNullOrEmpty(result.Error))
            {
                Debug.Log("ShareLink Error: " + result.Error);
            }
            else if (!string.IsNullOrEmpty(result.PostId))
            {
                Debug.Log(result.PostId);
            }
            else
            {
                // The saved flag limits this reward to one payout per save file.
                if (!gameControllerScript.GlobalSave_Record.usedFBShare)
                { 
                ButtonController.Explode();
                // This first step runs as a coroutine on this component, while each later step is
                // started on the chest controller; with 8, the chain spawns eight cookies.
                StartCoroutine(ButtonController.DispenseCookie(8));
                gameControllerScript.GlobalSave_Record.usedFBShare = true;
                SaveLoad SV = new SaveLoad();
                SV.Save( "save.xml",gameControllerScript.GlobalSave_Record);
                    Debug.Log("ShareLink success!");

                }
            }
    }

    void OnTriggerEnter(Collider Other)
    {
        Audio.PlayOneShot(ClickDown);
        if (Other.name.Contains("Chicken") == false)
        {
            return;
        }
        onButton = true;
        ButtonAnim.SetBool("buttonDown", true);
        // The share text includes the current record score from scoreCounter.
        FB.ShareLink(new System.Uri("http://www.gamestudio.example/chickychicken.php"),
                "My record in Chicky Chicken is " + scoreCounter.recordScore +"m! Can you beat me?",
                "Chicky Chicken is a game about a chicken (duh!). Try to get as far as possible, avoiding mean-looking traps! Oh, you get rewarded with hats. So what are you waiting for?",
            new System.Uri("http://www.gamestudio.example/images/chickychicken.png"),
                callback: ShareCallback);

    }

    void OnTriggerExit()
    {
        Audio.PlayOneShot(ClickUp);
        onButton = false;
        ButtonAnim.SetBool("buttonDown", false);
    }
}
