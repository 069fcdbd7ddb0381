using UnityEngine;

/// <summary>
/// The level's countdown. It counts down while enabled; PauseCountDown disables it, and enabling it
/// again resumes the count.
/// </summary>
public class scrTimeKeeper : MonoBehaviour
{
    public float timeLeft = 0.0f;

    /// <summary>
    /// Seconds the countdown has run.
    /// </summary>
    public float played = 0.0f;

    public bool timerRunning
    {
        get { return this.enabled && this.timeLeft > 0.0f; }
    }

    //--------------------------------------------------------------------------
    //-- MONOBEHAVIOUR METHODS

    private void Update()
    {
        this.timeLeft = Mathf.Max( this.timeLeft - Time.deltaTime, 0.0f );
        this.played += Time.deltaTime;
    }

    //--------------------------------------------------------------------------
    //-- EXTERNAL METHODS

    public void PauseCountDown()
    {
        this.enabled = false;
    }

    public float GetTimeLeft()
    {
        return this.timeLeft;
    }
}
