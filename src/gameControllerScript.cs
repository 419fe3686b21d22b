using System.Collections;
using UnityEngine;

/// <summary>
/// One in each scene: loads the save files, keeps the cookie counter showing the money, and after a
/// death puts the chicken back where the run started.
/// </summary>
public class gameControllerScript : MonoBehaviour
{
    public static int Money;
    public static Record GlobalSave_Record;
    public static MoneyRecord GlobalSave_Money;

    public bool died;
    public bool TutorialLevel;
    public uiController UI;
    // Long enough for the pieces of the last run to be seen.
    public float restartDelay = 2;

    GameObject Chicken;
    Vector3 StartPosition;
    Quaternion StartRotation;
    bool restarting;

    void Awake()
    {
        // A missing file starts a fresh record.
        GlobalSave_Record = new SaveLoad().Load<Record>("save.xml") ?? new Record();
        GlobalSave_Money = new SaveLoadMoney().Load<MoneyRecord>("savem.xml") ?? new MoneyRecord();
        Money = GlobalSave_Money.myMoney;
    }

    void Start()
    {
        Chicken = GameObject.FindWithTag("Player");
        StartPosition = Chicken.transform.position;
        StartRotation = Chicken.transform.rotation;
    }

    void Update()
    {
        if (UI)
            UI.MoneyText.text = Money.ToString();

        if (died && !restarting)
            StartCoroutine(NextRun());
    }

    /// <summary>
    /// chickenmove.Die has hidden the original chicken and reset it; this shows it again at the start.
    /// </summary>
    IEnumerator NextRun()
    {
        restarting = true;
        yield return new WaitForSeconds(restartDelay);
        Chicken.transform.position = StartPosition;
        Chicken.transform.rotation = StartRotation;
        Chicken.GetComponent<scoreCounter>().currentMaxDistance = StartPosition.x;
        Chicken.SetActive(true);
        died = false;
        restarting = false;
    }
}
