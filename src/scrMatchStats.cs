using UnityEngine;

/// <summary>
/// The match's statistics, handed on with a win.
/// </summary>
public class scrMatchStats : MonoBehaviour
{
    public static scrMatchStats instance;

    //--------------------------------------------------------------------------
    //-- MONOBEHAVIOUR METHODS

    private void Awake()
    {
        instance = this;
    }
}
