using UnityEngine;

/// <summary>
/// The levels only hold this as a field or look it up on a unit.
/// </summary>
public class scrBoatWakeFake : MonoBehaviour
{
}
