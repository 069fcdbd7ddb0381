using UnityEngine;

/// <summary>
/// The orbiting camera. A push moves it in on the action for a moment.
/// </summary>
public class scrCamOrbit : MonoBehaviour
{
    public int pushes = 0;

    //--------------------------------------------------------------------------
    //-- EXTERNAL METHODS

    public void PushProximity( float amount, float duration, float hold )
    {
        this.pushes++;

        Debug.Log( "Camera pushes in by " + amount + " over " + duration + " s, holding " + hold + " s" );
    }
}
