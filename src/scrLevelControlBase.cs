/*
 * Base for the level controllers. It holds the running and started flags and the time keeper and
 * setup references that subclasses fill. Every start, end and death hook has an empty virtual
 * body, so any hook may be called on any controller and a subclass overrides just the ones it
 * needs.
 */
using UnityEngine;

public class scrLevelControlBase : MonoBehaviour
{
    protected bool levelRunning = false;
    protected bool gameStarted = false;

    protected scrTimeKeeper sTK;
    protected scrGameSetup sGS;

    //--------------------------------------------------------------------------
    //-- MONOBEHAVIOUR METHODS

    //--------------------------------------------------------------------------
    //-- INTERNAL METHODS

    //--------------------------------------------------------------------------
    //-- EXTERNAL METHODS

    public virtual void UnitDied( Interaction_Patrol unit )
    {
    }

    public virtual void BoatDied( scrBoatWakeFake unit )
    {
    }

    public virtual void StartControl()
    {
    }
    
    public virtual void StartAsyncControl()
    {
    }

    public virtual void EndControl()
    {
    }
}
