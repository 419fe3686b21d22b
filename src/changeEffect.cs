/*
 * Pulses a UI Text's font size each time its text changes. Update compares the text with the
 * previous frame's text and restarts the pulse, and MakeEffect then grows the size one point per
 * step up to changeAmount above the original before shrinking it back.
 */
using UnityEngine;
using UnityEngine.UI;

public class changeEffect : MonoBehaviour
{
    private Text UIText;

    public int changeAmount = 10;

    private int OriginalSize;
    private int CurrentSize;

    public float changeSpeed = 50;

    private string UITextBefore;

    private bool gettingBigger = true;

    void Start()
    {
        UIText = GetComponent<Text>();

        OriginalSize = UIText.fontSize;
    }

    private float p;
    // Update is called once per frame
    void Update()
    {
        if(UIText.text != UITextBefore) {
            // Starting one point above the original is what lets MakeEffect run, since at the
            // original size it only resets.
            CurrentSize = OriginalSize + 1;
            gettingBigger = true;
            print("Changing!");
            // A value of 2 makes the first step happen on this same frame.
            p = 2;
        }

        MakeEffect();

        UITextBefore = UIText.text;
    }

    void MakeEffect() {

        if(CurrentSize <= OriginalSize) {
            UIText.fontSize = OriginalSize;
            return;
        }

        if (gettingBigger) {

            // With changeSpeed 50 at 60 fps, p gains about 0.83 per frame, so a step lands every
            // second frame.
            p += Time.deltaTime * changeSpeed;

            if (p >= 1) {

                CurrentSize += 1;
                p = 0;

            }
            else
                return;

            // Example: with an original size of 14 and changeAmount 10, the text grows to 24 and
            // then shrinks until 14 ends the pulse.
            if(CurrentSize - OriginalSize >= changeAmount) {

                gettingBigger = false;
            }


        }
        else {

            p += Time.deltaTime * changeSpeed;

            if (p >= 1) {

                CurrentSize -= 1;
                p = 0;

            }
            else
                return;


        }

        UIText.fontSize = CurrentSize;
    }

}
