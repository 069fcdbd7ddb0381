/*
 * Spawns runners one after another until killCount have died. StartControl spawns the first
 * runner. Update polls its health every frame, and once the health drops to zero or below it
 * counts the kill, releases the runner and, while the count is still under killCount, schedules a
 * replacement one second later. EndControl stops the polling and destroys the current runner, if
 * there is one.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class scrLevelControl_Runners : scrLevelControlBase
{
    //--------------------------------------------------------------------------
    //-- OTHER VARIABLES

    //Things the level controller should know about
    public GameObject[] runners;

    public int killCount = 0;

    /// <summary>
    /// Assigned as the object name of every spawned runner.
    /// </summary>
    public string runnerName;

    protected GameObject currRunnerGo;
    protected Interaction_Patrol currRunnerInteraction;
    protected scrCrumble3 currRunnerCrumble;

    protected int runnersKilled = 0;

    //--

    protected bool initialise = false;

    //--------------------------------------------------------------------------
    //-- MONOBEHAVIOUR METHODS

    private void Start()
    {
    }

    private void Update()
    {
        // gameStarted is not consulted; levelRunning and a live reference are enough.
        if ( levelRunning && currRunnerInteraction != null )
        {
            if ( currRunnerInteraction.health <= 0 )
            {
                runnersKilled++;

                // Clearing the reference here keeps the next frame from counting the same dead
                // runner again.
                this.DetachRunner();

                // With killCount 3, the first and second deaths each schedule a replacement and
                // the third does not.
                if ( runnersKilled < killCount )
                    this.StartCoroutine( this.DoSpawnNewRunnerDelayed( 1.0f ) );
            }
        }
    }

    //--------------------------------------------------------------------------
    //-- INTERNAL METHODS

    //--------------------------------------------------------------------------
    //-- EXTERNAL METHODS

    public override void StartControl()
    {
        this.DoStartControl();
    }

    private void DoStartControl()
    {
        levelRunning = true;

        this.SpawnNewRunner();
    }

    public override void EndControl()
    {
        levelRunning = false;

        this.DestroyRunner();
    }

    //--

    private void DestroyRunner()
    {
        if ( currRunnerGo != null )
            Destroy( currRunnerGo );

        this.DetachRunner();
    }

    /// <summary>
    /// Forgets the runner without destroying it, so a dead runner's object stays in the scene
    /// unless something else removes it.
    /// </summary>
    private void DetachRunner()
    {
        currRunnerGo = null;
        currRunnerInteraction = null;
        currRunnerCrumble = null;
    }

    //--

    private void SpawnNewRunner()
    {
        // The int overload of Random.Range excludes its upper bound; runners must not be empty.
        currRunnerGo = Instantiate( runners[Random.Range( 0, runners.Length )] );
        currRunnerGo.name = runnerName;

        currRunnerInteraction = currRunnerGo.GetComponent<Interaction_Patrol>();
        currRunnerCrumble = currRunnerGo.GetComponent<scrCrumble3>();
    }

    //-----------------------------
    private IEnumerator DoSpawnNewRunnerDelayed( float delay )
    {
        yield return new WaitForSeconds( delay );

        this.SpawnNewRunner();
    }

}
