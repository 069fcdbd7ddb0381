using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Queues the lines that Curly speaks.
/// </summary>
public class scrVoiceOverManager : MonoBehaviour
{
    public List<string> queuedLines = new List<string>();

    //--------------------------------------------------------------------------
    //-- EXTERNAL METHODS

    public void DidWin()
    {
        this.queuedLines.Add( "Win" );

        Debug.Log( "Voice over queued: Win" );
    }
}
