using UnityEngine;

/// <summary>
/// An item that a unit can carry, such as the crown.
/// </summary>
public class Interaction_Item : MonoBehaviour
{
    //--------------------------------------------------------------------------
    //-- EXTERNAL METHODS

    public void DoDespawn()
    {
        Destroy( this.gameObject );
    }
}
