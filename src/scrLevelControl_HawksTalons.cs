/*
 * Spawns a random runner every 3 s while both levelRunning and gameStarted are set, with no cap on
 * how many are alive, and tracks them in the live list. StartControl sets both flags and sets
 * gameSpeedMod to 1, which Update passes to each spawn. UnitDied takes a unit off the list and
 * counts it. No win or loss is reported from this class.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class scrLevelControl_HawksTalons : scrLevelControlBase
{
    //--------------------------------------------------------------------------
    //-- OTHER VARIABLES

    public GameObject[] runners;
    public GameObject[] fires;

    public bool cannotWin = false;  //This can be left on curly's side

    protected int unitsKilled = 0;

    public Interaction_Patrol[] guards;
    public scrTriggerCaptureItem crown;

    public scrObjectiveArrow arrTents;
    public scrObjectiveArrow arrGate;
    public scrObjectiveArrow arrCrown;
    public scrObjectiveArrow arrReturn;

    public GameObject goReturnZone;

    public ObstacleGridComponent pathGrid;

    public scrCrumble3 bridge1;
    public GameObject bridge1blocker;
    protected bool bridge1alive = true;
    public scrCrumble3 bridge2;
    public GameObject bridge2blocker;
    protected bool bridge2alive = true;
    public scrCrumble3 bridge3;
    public GameObject bridge3blocker;
    protected bool bridge3alive = true;

    public scrCrumble3 catapult;
    public scrCrumble3 crossbow;

    protected float timeTillSpawn = 3.0f;  //How long to wait between spawns
    protected float timeTickSpawn = 0.0f;

    /// <summary>
    /// Stays zero until CommenceGame sets it to 1.0, and Update passes it to every spawn.
    /// </summary>
    protected float gameSpeedMod;

    protected int maxEnemies;

    protected List<Interaction_Patrol> enemies;

    protected bool gateAlive = true;

    protected bool getCrown = false;
    protected bool hadCrown = false;
    protected bool firstTimeCrown = false;

    protected Interaction_Patrol getCrownUnit;

    protected bool initialise = false;

    protected bool hasFinished = false;

    protected scrVoiceOverManager voManager;

    private bool tStar = false;
    private bool aStar = false;

    protected scrTowerBehaviour tower;

    //--------------------------------------------------------------------------
    //-- MONOBEHAVIOUR METHODS

    private void Awake()
    {
        // Created in Awake, so UnitDied works even before Start.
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

            // The tick resets to zero rather than subtracting, so each spawn lands on the first
            // frame more than 3 s after the previous one.
            if ( timeTickSpawn > timeTillSpawn )
            {
                // No cap on live enemies applies here.
                SpawnNewUnit( gameSpeedMod );

                timeTickSpawn = 0.0f;
            }
        }
    }

    //--------------------------------------------------------------------------
    //-- INTERNAL METHODS

    private void ProcessUnitsOnBridge( GameObject bridge )
    {
    }

    private void CommenceGame()
    {
        gameSpeedMod = 1.0f;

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

    //--

    private void SpawnNewUnit( float speedModifier )
    {
        // The int overload of Random.Range excludes its upper bound, so each runner prefab can be
        // picked; runners must not be empty.
        GameObject unit = Instantiate( runners[Random.Range( 0, runners.Length )] );

        enemies.Add( unit.GetComponent<Interaction_Patrol>() );
    }

    /// <summary>
    /// The modifier is captured now and reaches SpawnNewUnit after the delay, outside the Update
    /// tick.
    /// </summary>
    private void SpawnNewUnitDelayed( float delay, float speedModifier )
    {
        this.StartCoroutine( this.DoSpawnNewUnitDelayed( delay, speedModifier ) );
    }

    //-----------------------------
    private IEnumerator DoSpawnNewUnitDelayed( float delay, float speedModifier )
    {
        yield return new WaitForSeconds( delay );

        this.SpawnNewUnit( speedModifier );
    }
}
