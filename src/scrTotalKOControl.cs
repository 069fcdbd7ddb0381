using UnityEngine;

/// <summary>
/// The Total KO timer of a match. There is one at most, and levels reach it through instance.
/// </summary>
public class scrTotalKOControl : MonoBehaviour
{
    public static scrTotalKOControl instance;

    public bool running = false;

    public bool paused = false;

    public static bool HasInstance
    {
        get { return instance != null; }
    }

    //--------------------------------------------------------------------------
    //-- MONOBEHAVIOUR METHODS

    private void Awake()
    {
        instance = this;
    }

    //--------------------------------------------------------------------------
    //-- EXTERNAL METHODS

    public void UnPauseTotalKOTimer()
    {
        this.paused = false;
    }
}
