/*
 * Spawns enemies without limit. While levelRunning and gameStarted are set, Update adds frame time
 * and every 3 s instantiates a random prefab from spawn1, with no cap on live or total units.
 * UnitDied takes a unit off the live list and counts it, while UnitRemoved takes it off without
 * counting. StartControl sets both flags and EndControl stops the spawning; no win or loss is
 * reported from this class.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class scrLevelControl_ForKingAndCountry : scrLevelControlBase
{
    //--------------------------------------------------------------------------
    //-- OTHER VARIABLES

    //Things the level controller should know about
    public GameObject[] stage1;
    public GameObject[] stage2;
    public GameObject[] stage3;
    public GameObject[] spawn1;
    public GameObject[] spawn2;
    public GameObject[] spawn3;

    public bool cannotWin = false;  //This can be left on curly's side

    protected int unitsKilled = 0;

    protected int unitsEscaped = 0;  //This can be changed by the random unit dying code
    protected int escapeCount = 3;

    protected int gameStage = 0;

    protected float gameStageChangeDelay = 0.0f;

    public scrCrumble3 bridge;

    public scrCrumble3 catapult_stage1;
    public scrCrumble3 crossbow_stage1;

    public scrCrumble3 support1;
    public scrCrumble3 support2;

    public scrCrumble3 boss;

    public scrCrumble3 catapult_stage3;
    public scrCrumble3 crossbow_stage3;

    public scrObjectiveArrow arrTents;
    public scrObjectiveArrow arrGate;
    public scrObjectiveArrow arrCrown;
    public scrObjectiveArrow arrReturn;

    public GameObject goReturnZone;

    /// <summary>
    /// Fixed at 3 s; each interval ends on the first frame that passes it.
    /// </summary>
    protected float timeTillSpawn = 3.0f;  //How long to wait between spawns
    protected float timeTickSpawn = 0.0f;

    protected List<Interaction_Patrol> enemies;

    protected Interaction_Patrol getCrownUnit = null;

    protected bool initialise = false;

    protected bool hasFinished = false;

    protected scrVoiceOverManager voManager;
    protected scrOrbitCameraController camManager;

    //--

    private bool tStar = false;
    private bool aStar = false;

    protected scrTowerBehaviour tower;

    //--------------------------------------------------------------------------
    //-- MONOBEHAVIOUR METHODS

    private void Start()
    {
        // Created in Start, so UnitDied and UnitRemoved need Start to have run first.
        enemies = new List<Interaction_Patrol>();
    }

    private void Update()
    {
        if ( levelRunning && gameStarted )
        {
            timeTickSpawn += Time.deltaTime;

            // The tick resets to zero rather than subtracting 3, so the time past the threshold is
            // lost and each spawn comes a little over 3 s after the previous one.
            if ( timeTickSpawn > timeTillSpawn )
            {
                // No count checks apply: one spawn happens per interval however many enemies are
                // alive.
                SpawnNewUnit();

                timeTickSpawn = 0.0f;
            }
        }
    }

    //---

    private void ProcessUnitsOnBridge( GameObject bridge )
    {
    }

    //--------------------------------------------------------------------------
    //-- INTERNAL METHODS

    private void PauseAllEnemies()
    {
    }

    private void ProcessAllEnemies()
    {
    }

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
        // The count is not compared with any target in this class.
        unitsKilled++;
    }

    public void UnitRemoved( Interaction_Patrol unit )
    {
        // Unlike UnitDied, this leaves unitsKilled unchanged.
        enemies.Remove( unit );
    }

    //--

    private void SpawnNewUnit()
    {
        // The int overload of Random.Range excludes its upper bound, so every spawn1 prefab can be
        // chosen; spawn1 must not be empty. With no parent given, the unit keeps the prefab's
        // position.
        GameObject unit = Instantiate( spawn1[Random.Range( 0, spawn1.Length )] );

        enemies.Add( unit.GetComponent<Interaction_Patrol>() );
    }

    /// <summary>
    /// Spawns after the delay, outside the Update tick.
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
