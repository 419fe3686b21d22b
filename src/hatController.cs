using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

/// <summary>
/// Builds the hat registry from "Hat"-tagged children, loads which hats are owned, and picks random
/// unowned hats.
/// </summary>
public class hatController : MonoBehaviour {

    public wearHat wear;
    //HatList is the registry
    public List<GameObject> HatList = new List<GameObject>();
    //HatListClass is also a registry for a script
    public List<Hat> HatListClass = new List<Hat>();
    //available hats for permenent list.
    public List<bool> AvailableHats = new List<bool>();
	
    //Adds hats to registry
    private void ImportBoughtHats()
    {
        // Pads the saved list with false so hats added since the last save count as not owned and
        // the index below stays in range.
        for (int i = AvailableHats.Count; i < HatListClass.Count; i++)
        {
            AvailableHats.Add(false);
        }
        int V = 0;
        foreach (Hat _Hat in HatListClass)
        {
            _Hat.Bought = AvailableHats[V];
            V++;
        }
    }

    //Saves hats
    public void savehats()
    {
        int i = 0;
        foreach (Hat _Hat in HatListClass)
        {
            AvailableHats[i] = _Hat.Bought;
            i++;
        }
        gameControllerScript.GlobalSave_Record.EnabledHatList = new List<bool>(AvailableHats);
    }

    void Awake()
    {
    }

	void Start () {

        // The death copy and the remains must not build a second registry or put a hat on again.
        if (transform.root.name.Contains("Clone") || transform.root.tag == "DeadHolder")
        { Destroy(this); return; }

        List<GameObject> HatListDump = new List<GameObject>();
        Transform[] Children = gameObject.GetComponentsInChildren<Transform>(true);
        foreach (var b in Children)
	    {
            if (b != null)
                if (b.gameObject != null)
                    if (b.tag == "Hat")
                    {
                        HatListDump.Add(b.gameObject);
                    }
	    }

        // myIndex matches the hat's place in HatList and in the saved lists.
        int ind = 0;
        foreach (GameObject hatObject in HatListDump)
        {
            HatList.Add(hatObject);
            Hat hatClass = hatObject.GetComponent<Hat>();
            hatClass.myIndex = ind;
            HatListClass.Add(hatClass);
            ind++;
        }

        AvailableHats = new List<bool>(gameControllerScript.GlobalSave_Record.EnabledHatList);
        ImportBoughtHats();

        // A saved HatIndex of -1 means no hat is worn.
        if (gameControllerScript.GlobalSave_Record.HatIndex > -1)
        {
            wear.PutOnHat(HatList[gameControllerScript.GlobalSave_Record.HatIndex]);
        }
    }

    //This handles the random loot.
    public GameObject GetRandomHat()
    {
        List<int> candidates = new List<int>();

        int c = 0;

        foreach (GameObject hatObject in HatList)
        {
            Hat H = hatObject.GetComponent<Hat>();
            //If hat isnt bought will be put in list
            if (H.Bought == false)
            {
                if (H.chance > 0)
                {
                    // Only unowned hats with a chance above zero can be drawn.
                    candidates.Add(c);
                }
            }
            c++;
        }

        int picked = 0;
        int totalWeight = 0;


        if (candidates.Count > 0)
        {
           
            for (int i = 0;i < candidates.Count; i++)
            {
            // Weights are chance*100 as integers; chances 0.5 and 0.25 give a total of 75 and a
            // roll in 0..74.
            totalWeight = totalWeight + System.Convert.ToInt32( HatListClass[candidates[i]].chance *100);
            }
            int number = Random.Range(0, totalWeight);
            
            // From the last hat down, each hat's weight is taken off the total first, so a roll
            // lands on the hat whose band holds it: with 50 and 25, 50..74 gives the second hat.
            for (int i = candidates.Count-1; i >= 0; i--)
            {
                totalWeight = totalWeight - System.Convert.ToInt32( HatListClass[candidates[i]].chance *100);
                if (totalWeight <= number)
                {
                    picked = i;
                    break;
                }
            }
            return (HatList[candidates[picked]]);
        }

        return null;
    }
}
