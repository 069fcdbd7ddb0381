using UnityEngine;

/// <summary>
/// A unit in play. A unit that retreats turns back and leaves the world a few seconds later.
/// </summary>
public class Interaction_Patrol : MonoBehaviour
{
    public Interaction_Item carriedItem;

    public int health = 1;

    public GameObject buildStructure;

    //--------------------------------------------------------------------------
    //-- EXTERNAL METHODS

    public void DoRetreat()
    {
        this.transform.forward = -this.transform.forward;

        Destroy( this.gameObject, 3.0f );
    }
}
