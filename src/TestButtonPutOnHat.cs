using UnityEngine;

/// <summary>
/// onClick only reads the hat count.
/// </summary>
public class TestButtonPutOnHat : MonoBehaviour
{
    public hatController HatController;
    // Use this for initialization
    void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
		
	}

    public void onClick()
    {
        int count = HatController.HatList.Count;
        
    }


}
