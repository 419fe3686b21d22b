using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds references to the money and distance texts; this script writes nothing to them.
/// </summary>
public class uiController : MonoBehaviour
{

    public Text MoneyText;
    public Text DistanceText;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
