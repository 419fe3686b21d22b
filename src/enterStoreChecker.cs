/*
 * Shows CookieText and, if assigned, CookieImage while a Player-tagged collider is inside the
 * trigger, and hides them when it leaves. The image starts hidden, and the text keeps whatever
 * state the scene gives it.
 */
using UnityEngine;
using UnityEngine.UI;

public class enterStoreChecker : MonoBehaviour
{

    public Text CookieText;
    public Image CookieImage;

    // Start is called before the first frame update
    void Start()
    {
        if(CookieImage)
        CookieImage.gameObject.SetActive(false);
    }

    void OnTriggerEnter(Collider Other) {

        if(Other.tag == "Player") {
            CookieText.enabled = true;
            if(CookieImage)
            CookieImage.gameObject.SetActive(true);
        }

    }

    void OnTriggerExit(Collider Other) {

        if (Other.tag == "Player") {
            CookieText.enabled = false;

            if (CookieImage)
                CookieImage.gameObject.SetActive(false);
        }

    }

}
