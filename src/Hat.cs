using UnityEngine;

/// <summary>
/// One hat; each child of the chicken's hat holder tagged "Hat" carries one.
/// </summary>
public class Hat : MonoBehaviour
{
    public string Name;
    // The slot machine's weight; 0 means the machine never gives this hat.
    public float chance;
    public bool Bought;
    // Set by hatController: the hat's place in HatList and in the saved lists.
    public int myIndex;
}
