using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The level's path graph. Its cells are grouped by period, and a blocked period's cells take no
/// path.
/// </summary>
public class scrGraphPath : MonoBehaviour
{
    public HashSet<string> blockedPeriods = new HashSet<string>();

    //--------------------------------------------------------------------------
    //-- EXTERNAL METHODS

    public void BlockPathCellsPeriod( string period )
    {
        if ( this.blockedPeriods.Add( period ) )
            Debug.Log( "Path cells of period " + period + " blocked" );
    }
}
