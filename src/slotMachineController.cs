/*
 * Runs a three-reel hat slot machine as a stage machine advanced in Update: -2 stopped, -1 idle, 0
 * all reels spinning, 1 and 2 after the first and second reel stop, 3 after the last. ButtonClick
 * moves an idle or stopped machine to stage 0. That stage's first frame charges costAmount,
 * decides the outcome in setWin, and starts a self-restarting coroutine per reel that flashes
 * random hats. Each stage's first frame is detected by comparing stage with stageBefore, while
 * waitTimer paces the reel stops. A win shows the same hat on all reels, then unlocks and
 * dispenses it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class slotMachineController : MonoBehaviour
{
    /// <summary>
    /// The three reels are each their own set of clones of the shelf's hat list, built 0.5 s after
    /// Start; ShowTheHat indexes them by Hat.myIndex.
    /// </summary>
    public List<GameObject> StrippedHatList1;
    List<GameObject> StrippedHatList2;
    List<GameObject> StrippedHatList3;
    List<float> HatChanceList;
    List<bool> HatsWon;
    public Transform DispensePoint;
    Animator Anim;
    public wearHat wear;
    public ParticleSystem Fireworks;
    int numberFirst;
    int numberSecond;
    public AudioSource Audio;
    public AudioClip BanditPull;
    public AudioClip Environment;
    public AudioClip StopWheel;
    public AudioClip Spin;
    public AudioClip CoinSound;
    public AudioClip Firework;
    public AudioClip WinClip;
    public AudioClip DispenseClip;
    public AudioClip LoseClip;
    public Achievement A;
    int tries;
    Hat HatToWin;
    GameObject HatToWinGO;
    public hatController HatController;
    int hattowinindex;
    BoxCollider checkerCollider;
    public int stage;
    /// <summary>
    /// Holds the stage whose first-frame block last ran; Start sets it to -2 so the next stage
    /// entered runs its block.
    /// </summary>
    int stageBefore;
    /// <summary>
    /// Seconds until the next reel stops: 3 for the first reel, 1.5 for each after.
    /// </summary>
    float waitTimer;
    /// <summary>
    /// Set by setWinNextRound or by setWin's roll, and cleared by Win.
    /// </summary>
    bool winThisRound;
    public Light HatLight;
    public wearHat wearHatScript;
    public bool useFireWorks = true;
    public int costAmount = 150;
    /// <summary>
    /// Percent chance of a random win, compared with a roll of 0 to 99; 0 or less never wins by
    /// roll, and 100 or more always does.
    /// </summary>
    public int winChance = 5;
    Vector3 Pos1;
    Vector3 Pos2;
    Vector3 Pos3;
    public ParticleSystem Show1;
    public ParticleSystem Show2;
    public ParticleSystem Show3;
    public ParticleSystem Show1_1;
    public ParticleSystem Show2_1;
    public ParticleSystem Show3_1;
    public ParticleSystem StartSystem1;
    public ParticleSystem StartSystem2;
    public ParticleSystem StartSystem3;
    public hatShelfScript HatShelfScr;
    /// <summary>
    /// Seconds between flashes on a spinning reel.
    /// </summary>
    public float showTime = .5f;
    void Start ()
    {
        Pos1 = Show1.gameObject.transform.position;
        Pos2 = Show2.gameObject.transform.position;
        Pos3 = Show3.gameObject.transform.position;
        stageBefore = -2;
        Anim = GetComponent<Animator>();
        checkerCollider = GetComponent<BoxCollider>();
        waitTimer = 3f;
        StartCoroutine(LateLateStart());

    }

    /// <summary>
    /// Reads the shelf's list only after 0.5 s, then builds the three reels and stacks each reel's
    /// hats on its own show point.
    /// </summary>
    IEnumerator LateLateStart()
    {
        yield return new WaitForSeconds(0.5f);
        List<GameObject> OrigList = HatShelfScr.StrippedSeparateHatList;
        StrippedHatList1 = InstantiateList(OrigList);
        StrippedHatList2 = InstantiateList(OrigList);
        StrippedHatList3 = InstantiateList(OrigList);
        StrippedHatList1 = MoveToPosition(StrippedHatList1, Pos1);
        StrippedHatList2 = MoveToPosition(StrippedHatList2, Pos2);
        StrippedHatList3 = MoveToPosition(StrippedHatList3, Pos3);
    }
    /// <summary>
    /// Returns inactive clones parented to the machine, one per hat, in the same order as the
    /// original list.
    /// </summary>
    List<GameObject> InstantiateList(List<GameObject> OriginalList)
    {
        List<GameObject> ReturnList = new List<GameObject>();
        
        foreach(GameObject Hat in OriginalList)
        {
            GameObject HatNew = Instantiate(Hat);
            HatNew.transform.parent = transform;
            HatNew.SetActive(false);
            ReturnList.Add(HatNew);
        }

        return ReturnList;
    }
    /// <summary>
    /// Stacks every hat of a reel on one point. It turns off Cloth in direct children and enables
    /// their MeshRenderer, and hats tagged MoveDown sit 0.5 lower. The returned list holds the same
    /// objects.
    /// </summary>
    List<GameObject> MoveToPosition(List<GameObject> OriginalList, Vector3 Position)
    {
        List<GameObject> ReturnList = new List<GameObject>();

        foreach(GameObject Hat in OriginalList)
        {
            foreach(Transform child in Hat.transform)
            {
                if(child.GetComponent<Cloth>() == true)
                {
                    child.GetComponent<Cloth>().enabled = false;
                    if (child.GetComponent<MeshRenderer>() == true)
                    {
                        child.GetComponent<MeshRenderer>().enabled = true;
                        print("Worked!");
                    }

                }
            }
            Hat.transform.position = Position;
            if(Hat.tag == "MoveDown")
            {
                Hat.transform.position -= new Vector3(0, 0.5f, 0);
            }
            ReturnList.Add(Hat);
        }

        return ReturnList;
    }

    void DisableObjects(List<GameObject> OriginalList)
    {
        foreach (GameObject Hat in OriginalList)
        {
            Hat.SetActive(false);
        }
    }
	// Update is called once per frame
	void Update ()
    {
        stagingIMS();
        
        
        

    }

    void setWin()
    {
        System.Random Rnd = new System.Random();
        
        
        // A null result is read as every hat being owned.
        HatToWinGO = HatController.GetRandomHat();

        

        if (HatToWinGO != null)
        {
            // Next(0,100) gives 0 to 99, so winChance 5 means a 5 percent chance; setWinNextRound
            // forces the win.
            int rnd = Rnd.Next(0, 100);
            if (winThisRound || rnd < winChance)
            {
                winThisRound = true;
                HatToWin = HatToWinGO.GetComponent<Hat>();
                print("Win " + HatToWin.Name + " This Round!");
            }
        }
        else
        {
            // Stage -2 stops the machine; Destroy(this) removes only this component.
            stage = -2;

            print("You have all hats");

            Audio.PlayOneShot(LoseClip);

            Destroy(this);
        }


    }

    void stagingIMS()
    {
        if (stage == 0)
        {
            if (stageBefore != stage)
            {
                // With Money 100 and costAmount 150 the result is -50, so the spin is refused with
                // stage -2. stageBefore is left as it was, so the next press retries.
                int money = gameControllerScript.Money;

                money -= costAmount;

                if (money < 0)
                {
                    print("Not enough money!");
                    Audio.PlayOneShot(LoseClip);
                    stage = -2;
                    return;

                }
                // Reel 1 stops 3 s after the pull.
                waitTimer = 3f;
                print("StartTurn");
                HatToWin = null;
                Anim.SetTrigger("MoveArm");
                Audio.PlayOneShot(BanditPull);
                // A forced win still picks its hat here; setWin keeps it a win.
                setWin();
                // With every hat owned setWin has stopped the machine, and nothing is charged.
                if (stage == -2)
                    return;

                gameControllerScript.Money = money;
                gameControllerScript.GlobalSave_Money.myMoney = gameControllerScript.Money;

                SaveLoadMoney MoneySave = new SaveLoadMoney();
                // Deducted money is saved immediately, before the reels stop.
                MoneySave.Save("savem.xml", gameControllerScript.GlobalSave_Money);
                
                stageBefore = stage;
                Audio.PlayOneShot(Spin);
                DisableObjects(StrippedHatList1);
                DisableObjects(StrippedHatList2);
                DisableObjects(StrippedHatList3);

                // Each reel starts with no previous hat and keeps cycling until StopAllCoroutines.
                StartCoroutine(showRandomHat(StrippedHatList1, null, Show1, Show1_1));
                StartCoroutine(showRandomHat(StrippedHatList2, null, Show2, Show2_1));
                StartCoroutine(showRandomHat(StrippedHatList3, null, Show3, Show3_1));

            }





            waitTimer -= Time.deltaTime;
            

            // StopAllCoroutines ends every running chain on this component, so the reels still
            // meant to spin are restarted right after the stopped one is fixed.
            if (waitTimer <= 0f)
            {
                waitTimer = 1.5f;
                stage++;
                StopAllCoroutines();
                DisableObjects(StrippedHatList1);
                DisableObjects(StrippedHatList2);
                DisableObjects(StrippedHatList3);
                // The fixed hat is shown while stage is already 1, so ShowTheHat emits from
                // StartSystem1.
                ShowTheHat(StrippedHatList1);

                StartCoroutine(showRandomHat(StrippedHatList2, null, Show2, Show2_1));
                StartCoroutine(showRandomHat(StrippedHatList3, null, Show3, Show3_1));
            }

        }
        else if (stage == 1)
        {
            if (stageBefore != stage)
            {
                stageBefore = stage;

                Audio.PlayOneShot(StopWheel);

            }

            // Reel 2 stops 1.5 s after reel 1, about 4.5 s after the pull; reel 3 follows 1.5 s
            // later.
            waitTimer -= Time.deltaTime;

            if (waitTimer <= 0f)
            {
                waitTimer = 1.5f;

                stage++;
                StopAllCoroutines();
                DisableObjects(StrippedHatList2);
                DisableObjects(StrippedHatList3);
                ShowTheHat(StrippedHatList2);
                StartCoroutine(showRandomHat(StrippedHatList3, null, Show3, Show3_1));

            }
        }
        else if (stage == 2)
        {
            if (stageBefore != stage)
            {
                stageBefore = stage;

                Audio.PlayOneShot(StopWheel);

            }

            waitTimer -= Time.deltaTime;

            if (waitTimer <= 0f)
            {
                waitTimer = 1.5f;
                stage++;

                StopAllCoroutines();
                DisableObjects(StrippedHatList3);
                ShowTheHat(StrippedHatList3);

            }
        }
        else if (stage == 3)
        {
            if (stageBefore != stage)
            {
                print("SlotmachineEnd!");
                stageBefore = stage;
                // Matching random hats alone never win; only winThisRound decides the outcome.
                if (winThisRound)
                {
                    Win();
                    
                    
                }
                else
                {

                    // A loss goes straight back to idle.
                    stage = -1;
                }
                Audio.PlayOneShot(StopWheel);


            }

            waitTimer -= Time.deltaTime;

            // In stage 3 the timer only wraps around; it changes no stage.
            if (waitTimer <= 0f)
            {
                waitTimer = 1.5f;

            }

        }

    }

    /// <summary>
    /// On a win, every reel shows the index of the chosen hat; otherwise each reel picks its own
    /// random hat. Random.Range with ints excludes the upper bound, so any index from 0 to Count-1
    /// can come up.
    /// </summary>
    void ShowTheHat(List<GameObject> AvailableHats)
    {

        if (HatToWin != null)
        {

            AvailableHats[HatToWin.myIndex].SetActive(true);
        }
        else
        {
            GameObject Hat = AvailableHats[Random.Range(0, AvailableHats.Count)];
            Hat.SetActive(true);
        }


        // The caller has already incremented stage, so it names the reel that just stopped.
        switch(stage)
        {
            case 1:
                StartSystem1.Emit(30);
                break;
            case 2:
                StartSystem2.Emit(30);
                break;
            case 3:
                StartSystem3.Emit(30);
                break;

        }
    }


    /// <summary>
    /// Every showTime seconds, it hides the previous hat, emits one particle on each system, shows
    /// a new random hat and starts a fresh copy of itself with that hat. The chain therefore has no
    /// end of its own.
    /// </summary>
    IEnumerator showRandomHat(List<GameObject> AvailableHats, GameObject HatBefore, ParticleSystem System, ParticleSystem System2)
    {
        yield return new WaitForSeconds(showTime);
        if(HatBefore != null)
        {
            HatBefore.SetActive(false);
        }
        
        System.Emit(1);
        System2.Emit(1);
        HatBefore = AvailableHats[Random.Range(0, AvailableHats.Count)];
        HatBefore.SetActive(true);
        StartCoroutine(showRandomHat(AvailableHats, HatBefore, System, System2));

    }

    IEnumerator waitforRestart(float seconds)
    {
        yield return new WaitForSeconds(seconds);
        // Only a machine still at its end stage goes idle; a spin paid for after the dispense runs on.
        if (stage == 3)
            stage = -1;
    }

    /// <summary>
    /// Reads the scene's InputFieldWinChance. Text that Convert.ToInt32 can't parse throws, and
    /// winChance stays unchanged.
    /// </summary>
    public void setWinChance()
    {
        try
        {
            int chance = System.Convert.ToInt32(GameObject.Find("InputFieldWinChance").GetComponent<UnityEngine.UI.InputField>().text);
            winChance = chance;
            print("Chance set to: " + chance.ToString() + "%");
        }
        catch
        {
            print("Wrong Entry!");
        }
    }

    /// <summary>
    /// Clears winThisRound so the next round rolls again; with fireworks on, it opens the machine
    /// and fires them 1 s later.
    /// </summary>
    void Win()
    {
        print("Win!");

        tries = 0;

        winThisRound = false;

        Audio.PlayOneShot(WinClip);

        if (useFireWorks)
        {
            Anim.SetTrigger("Open");
            StartCoroutine(waitForFireworks(1f));
        }
        
        
        print("u unlocked hat " + HatToWin.Name);
        // Marks the hat as owned, shows it through the achievement display and opens its shelf
        // slot before the dispense.
        HatToWin.Bought = true;
        A.show(HatToWin);
        HatShelfScr.Open(HatToWin.myIndex);
        print("dispensing");
        StartCoroutine(waitForDispense());
        // The 3 s dispense ends at stage -1; the 4 s restart does too if the machine is still at stage 3.
        StartCoroutine(waitforRestart(4f));

    }

    /// <summary>
    /// After 3 s, hands the won object and its index to the wear script, closes the machine and
    /// returns to idle.
    /// </summary>
    IEnumerator waitForDispense()
    {
        yield return new WaitForSeconds(3f);

        Audio.PlayOneShot(DispenseClip, 2f);
        wearHatScript.Dispense(HatToWinGO, HatToWin.myIndex, false);
        Anim.SetTrigger("Close");

        stage = -1;

    }

    /// <summary>
    /// Sets idle at once, so the 1 s waitforRestart only acts if a new round has reached stage 3 by
    /// then.
    /// </summary>
    void Lose()
    {
        print("no...");
        tries++;
        print("Tries: " + tries);
        StartCoroutine(waitforRestart(1f));


        stage = -1;
    }

    IEnumerator waitForFireworks(float seconds)
    {
        yield return new WaitForSeconds(seconds);
        Fireworks.Play();
        Audio.PlayOneShot(Firework);

    }

    /// <summary>
    /// Forces the next setWin to win, provided a hat is still unowned.
    /// </summary>
    public void setWinNextRound()
    {
        winThisRound = true;
    }

    public void changeUseFireworks()
    {
        useFireWorks = !useFireWorks;
    }

    /// <summary>
    /// Ignored in stages 1 to 3. From -2 or -1 it starts a spin, and at 0 it changes nothing.
    /// </summary>
    public void ButtonClick()
    {
        if(stage <= 0)
        {
            stage = 0;
        }
        print("Button Pressed");
    }
}
