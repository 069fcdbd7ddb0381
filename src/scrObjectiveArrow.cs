using UnityEngine;

/// <summary>
/// An arrow pointing the player at an objective. tolerance marks its zone as active.
/// </summary>
public class scrObjectiveArrow : MonoBehaviour
{
    public bool visible = false;
    public bool tolerance = false;
}
