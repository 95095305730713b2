using UnityEngine;

/// <summary>
/// One playing card of the casino: suit Type 0 to 3, rank Num 0 to 12 (0 the ace), and change,
/// set while the card is marked for discard.
/// </summary>
public class pai : MonoBehaviour
{
    public int Type;
    public int Num;
    public bool change;
}
