using UnityEngine;

/// <summary>
/// On the chicken's hat holder beside hatController: puts a hat on and keeps the choice in save.xml,
/// and drops won hats at the dispense point.
/// </summary>
public class wearHat : MonoBehaviour
{
    public GameObject CurrentHat;
    public Transform DispensePoint;

    /// <summary>
    /// Hides the hat worn before and shows this one.
    /// </summary>
    public void PutOnHat(GameObject hat)
    {
        if (CurrentHat != null)
            CurrentHat.SetActive(false);
        hat.SetActive(true);
        CurrentHat = hat;
        gameControllerScript.GlobalSave_Record.HatIndex = hat.GetComponent<Hat>().myIndex;
        SaveHats();
    }

    /// <summary>
    /// Drops a copy of the won hat at DispensePoint, which the chicken puts on by touching it; with
    /// putOn the hat goes on at once instead.
    /// </summary>
    public void Dispense(GameObject hat, int index, bool putOn)
    {
        if (putOn)
        {
            PutOnHat(hat);
            return;
        }
        GameObject dropped = Instantiate(hat, DispensePoint.position, DispensePoint.rotation);
        putOnColision putOnScript = dropped.AddComponent<putOnColision>();
        putOnScript.myIndex = index;
        putOnScript.h = GetComponent<hatController>();
        putOnScript.wear = this;
        dropped.SetActive(true);
        SaveHats();
    }

    void SaveHats()
    {
        GetComponent<hatController>().savehats();
        new SaveLoad().Save("save.xml", gameControllerScript.GlobalSave_Record);
    }
}
