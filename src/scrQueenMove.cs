using UnityEngine;

/// <summary>
/// Moves the queen forward while enabled.
/// </summary>
public class scrQueenMove : MonoBehaviour
{
    public bool enable = false;

    public float moveSpeed = 0.0f;

    //--------------------------------------------------------------------------
    //-- MONOBEHAVIOUR METHODS

    private void Update()
    {
        if ( this.enable )
            this.transform.position += this.transform.forward * ( this.moveSpeed * Time.deltaTime );
    }
}
