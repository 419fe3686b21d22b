using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The notice that a hat has been unlocked.
/// </summary>
public class Achievement : MonoBehaviour
{
    public Text NoticeText;

    public void show(Hat hat)
    {
        NoticeText.text = "New hat: " + hat.Name + "!";
        NoticeText.gameObject.SetActive(true);
        NoticeText.enabled = true;
    }
}
