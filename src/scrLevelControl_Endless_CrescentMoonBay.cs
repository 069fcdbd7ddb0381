/*
 * Spawns crew without end. While both levelRunning and gameStarted are set, Update adds frame time
 * and every 3 s instantiates a random crew prefab if fewer than killCount are alive. UnitDied and
 * UnitRemoved both take a unit off the live list, which frees a slot, but only UnitDied counts it,
 * and no kill total ends the level. StartControl sets both flags, and EndControl stops the
 * spawning.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class scrLevelControl_Endless_CrescentMoonBay : scrLevelControlBase
{
    //--------------------------------------------------------------------------
    //-- OTHER VARIABLES

    //Things the level controller should know about
    public GameObject[] crews;
    public GameObject[] boats;
    public GameObject[] fires;

    public bool cannotWin = false;  //This can be left on curly's side

    /// <summary>
    /// Used as a cap on live crew rather than as a kill target.
    /// </summary>
    public int killCount = 0;
    
    protected int unitsKilled = 0;

    public scrObjectiveArrow arrTents;
    public scrObjectiveArrow arrGate;
    public scrObjectiveArrow arrCrown;
    public scrObjectiveArrow arrReturn;

    public GameObject goReturnZone;

    /// <summary>
    /// Fixed at 3 s and not exposed to the Inspector.
    /// </summary>
    protected float timeTillSpawn = 3.0f;  //How long to wait between spawns
    protected float timeTickSpawn = 0.0f;

    protected List<Interaction_Patrol> enemies;

    protected bool gateAlive = true;

    protected bool getCrown = false;
    protected bool hadCrown = false;
    protected bool firstTimeCrown = false;

    protected Interaction_Patrol getCrownUnit;

    protected bool initialise = false;

    protected bool hasFinished = false;

    protected scrVoiceOverManager voManager;

    //--

    private bool tStar = false;
    private bool aStar = false;

    //--------------------------------------------------------------------------
    //-- MONOBEHAVIOUR METHODS

    private void Awake()
    {
        enemies = new List<Interaction_Patrol>();
    }

    private void Start()
    {
    }

    private void Update()
    {
        if ( levelRunning && gameStarted )
        {
            timeTickSpawn += Time.deltaTime;

            // The tick resets to zero rather than subtracting, and it resets even when the cap
            // blocks a spawn, so the next try comes a full interval later.
            if ( timeTickSpawn > timeTillSpawn )
            {
                if ( enemies.Count < killCount )
                {
                    SpawnNewUnit();
                }

                timeTickSpawn = 0.0f;
            }
        }
    }

    //--------------------------------------------------------------------------
    //-- INTERNAL METHODS

    private void CommenceGame()
    {
        gameStarted = true;
    }

    //--------------------------------------------------------------------------
    //-- EXTERNAL METHODS

    public override void StartControl()
    {
        this.DoStartControl();
    }

    private void DoStartControl()
    {
        levelRunning = true;

        this.CommenceGame();
    }

    public override void EndControl()
    {
        levelRunning = false;
    }

    //--

    public override void UnitDied( Interaction_Patrol unit )
    {
        enemies.Remove( unit );
        // Counted, but nothing in this class compares the count with killCount.
        unitsKilled++;
    }

    public void UnitRemoved( Interaction_Patrol unit )
    {
        // Frees a slot in the same way a death does, but leaves unitsKilled unchanged.
        enemies.Remove( unit );
    }

    public void UnitChanged( Interaction_Patrol unit )
    {
    }

    //--

    private void SpawnNewUnit()
    {
        // The int overload of Random.Range excludes its upper bound, so each prefab can be picked;
        // crews must not be empty.
        GameObject unit = Instantiate( crews[Random.Range( 0, crews.Length )] );

        enemies.Add( unit.GetComponent<Interaction_Patrol>() );
    }

    /// <summary>
    /// Spawns after the delay regardless of the cap.
    /// </summary>
    private void SpawnNewUnitDelayed( float delay )
    {
        this.StartCoroutine( this.DoSpawnNewUnitDelayed( delay ) );
    }

    //-----------------------------
    private IEnumerator DoSpawnNewUnitDelayed( float delay )
    {
        yield return new WaitForSeconds( delay );

        this.SpawnNewUnit();
    }
}
