using UnityEngine;

/// <summary>
/// Moves its boat forward while doMove is set.
/// </summary>
public class MovementController_Boat : MonoBehaviour
{
    public bool doMove = false;

    public float moveSpeed = 2.0f;

    //--------------------------------------------------------------------------
    //-- MONOBEHAVIOUR METHODS

    private void Update()
    {
        if ( this.doMove )
            this.transform.position += this.transform.forward * ( this.moveSpeed * Time.deltaTime );
    }
}
