/*
 * A pressable chest that, when a chicken steps on it, blows its lid off and pays a daily reward of
 * five cookies if more than 20 hours have passed since the last one, then saves the new reward
 * time to "save.xml". Any press after the first, or a press during the cooldown, only shows the
 * greedy sign. DispenseCookie is public so the share button can pay its own reward through the
 * same chest; it runs as a chain of coroutines that each spawn one cookie and start the next.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ChestButtonController : MonoBehaviour {
    Animator ButtonAnim;
    AudioSource Audio;
    public AudioClip ClickUp;
    public AudioClip ClickDown;
    public Text CookieText;
    public Image CookieImage;
    public AudioClip ChestOpen;
    /// <summary>
    /// Set by Explode and never cleared here, so after the first explosion every later press only
    /// shows the greedy sign.
    /// </summary>
    bool exploded;
    public GameObject ChestTop;
    public GameObject Explosion;
    bool onButton;
    public gameControllerScript GameController;
    public GameObject Cookie;
    public GameObject GreedySign;

    // Use this for initialization
    void Start () {
        ButtonAnim = GetComponent<Animator>();
        Audio = GetComponent<AudioSource>();
        
	}
	
	// Update is called once per frame
	void Update () {
	    if (GameController.TutorialLevel)
	    {
	        // On the tutorial level the counter follows the shared Money value every frame, but
	        // only after the chest has made it visible.
	        if (CookieText.IsActive())
	        {
                CookieText.text = gameControllerScript.Money.ToString();
	        }
	    }
	}
    void OnTriggerEnter(Collider Other)
    {
        // The click plays for any collider that enters; only objects whose name contains "Chicken"
        // go on to press the button.
        Audio.PlayOneShot(ClickDown);
        if (Other.name.Contains("Chicken") == false)
        {
            return;
        }
        onButton = true;
        ButtonAnim.SetBool("buttonDown", true);


        if (exploded)
        {
            GreedySign.SetActive(true);
        }
        else
        {
            Explode();
            print(GameController.TutorialLevel);
            if (GameController.TutorialLevel)
            {
                CookieText.gameObject.SetActive(true);
                CookieText.enabled = true;
                CookieImage.gameObject.SetActive(true);
            }
            System.DateTime TimeNow = System.DateTime.Now;
            // Hours since the saved reward time: a reward taken 21 hours ago gives 21 and pays
            // out, while one taken 19 hours ago shows the greedy sign.
            double diff = (TimeNow - gameControllerScript.GlobalSave_Record.LastReward).TotalHours;

            if (diff > 20)
            {
               
                gameControllerScript.GlobalSave_Record.tutorial_finished = true;
                print("You get reward!");
              
                StartCoroutine(DispenseCookie(5));

                // The new time is saved at once so the cooldown survives a restart.
                gameControllerScript.GlobalSave_Record.LastReward = TimeNow;
                SaveLoad SV = new SaveLoad();
                SV.Save("save.xml",gameControllerScript.GlobalSave_Record);
            }
            else
            {
                print("Daily reward is on cooldown"+diff);
                GreedySign.SetActive(true);
            }
        }

        

    }

    public void Explode()
    {
        ChestTop.GetComponent<Rigidbody>().isKinematic = false;
        ChestTop.GetComponent<Rigidbody>().AddForceAtPosition(new Vector3(100,200,0), ChestTop.transform.position - new Vector3(3,0,2));
        Explosion.GetComponent<ParticleSystem>().Play();
        exploded = true;
    }

    void OnTriggerExit()
    {
        Audio.PlayOneShot(ClickUp);
        onButton = false;
        ButtonAnim.SetBool("buttonDown", false);
    }

    /// <summary>
    /// Each call explodes the chest again, waits half a second, spawns one copy of the Cookie
    /// template at the template's place and scale, flings it with a random offset, and then starts
    /// the call for amount minus one on this component.
    /// </summary>
    public IEnumerator DispenseCookie(int amount)
    {
        Explode();
        yield return new WaitForSeconds(0.5f);

        GameObject InstCookie = Instantiate(Cookie);

        InstCookie.SetActive(true);
        InstCookie.transform.parent = Cookie.transform.parent;
        InstCookie.transform.position = Cookie.transform.position;
        InstCookie.transform.localScale =  Cookie.transform.localScale;
        InstCookie.GetComponentInChildren<Rigidbody>().AddForceAtPosition(new Vector3(100, 200, Random.Range(-100, 100)), new Vector3(Random.Range(-1f,1f),Random.Range(-1f, 1f), Random.Range(-1f, 1f)));
        Audio.PlayOneShot(ClickDown);
        GreedySign.SetActive(false);
        StartCoroutine(DispenseCookie(amount-1));
        // With 5, the calls for 5, 4, 3, 2 and 1 each spawn a cookie; the call for 1 has already
        // started the call for 0, which has exploded and is waiting, and StopAllCoroutines ends it
        // together with every other coroutine on this component.
        if (amount == 1)
        {
            StopAllCoroutines();
        }
    }


}
