using UnityEngine;

/// <summary>
/// Counts how far the chicken has flown this run, one point for each 10 units toward -x, keeps the
/// best score in save.xml and shows the distance.
/// </summary>
public class scoreCounter : MonoBehaviour
{
    public static int currentScore;
    public static int recordScore;

    // The furthest point of this run as a world x coordinate; gameControllerScript sets it back
    // to the start for the next run.
    public float currentMaxDistance;

    public uiController UI;

    float startX;

    void Start()
    {
        // The death copy carries this script too and must not move the score.
        if (gameObject.name.Contains("Clone"))
        {
            enabled = false;
            return;
        }
        startX = transform.position.x;
        currentMaxDistance = startX;
        recordScore = gameControllerScript.GlobalSave_Record.recordScore;
    }

    void Update()
    {
        currentMaxDistance = Mathf.Min(currentMaxDistance, transform.position.x);
        currentScore = (int)((startX - currentMaxDistance) / 10);

        if (currentScore > recordScore)
        {
            recordScore = currentScore;
            gameControllerScript.GlobalSave_Record.recordScore = recordScore;
            new SaveLoad().Save("save.xml", gameControllerScript.GlobalSave_Record);
        }

        UI.DistanceText.text = currentScore + "m";
    }
}
