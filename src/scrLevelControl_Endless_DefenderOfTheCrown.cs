/*
 * Holds the start and end flags and the live enemy list for an endless level. StartControl sets
 * levelRunning and gameStarted and sets gameSpeedMod to 1, and EndControl clears levelRunning.
 * UnitDied takes the unit off the list and counts it. Update has an empty body, so this class
 * spawns nothing on its own.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class scrLevelControl_Endless_DefenderOfTheCrown : scrLevelControlBase
{
    //--------------------------------------------------------------------------
    //-- OTHER VARIABLES

    //Things the level controller should know about
    public GameObject[] runners;

    public bool cannotWin = false;  //This can be left on curly's side

    protected int unitsKilled = 0;


    public GameObject[] goGateDoors;
    public UIProgressBar pbGateHealth;
    public Interaction_Patrol[] guards;
    public scrTriggerCaptureItem crown;

    public scrObjectiveArrow arrTents;
    public scrObjectiveArrow arrGate;
    public scrObjectiveArrow arrCrown;
    public scrObjectiveArrow arrReturn;

    public GameObject goReturnZone;

    protected float timeTillSpawn = 3.0f;  //How long to wait between spawns
    protected float timeTickSpawn = 0.0f;

    /// <summary>
    /// Stays zero until CommenceGame sets it to 1.
    /// </summary>
    protected float gameSpeedMod;

    /// <summary>
    /// Left at its default of zero, since it is not an Inspector field.
    /// </summary>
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
    protected scrOrbitCameraController camManager;

    //--

    private bool tStar = false;
    private bool aStar = false;

    //--------------------------------------------------------------------------
    //-- MONOBEHAVIOUR METHODS

    private void Start()
    {
        // The list is created in Start rather than Awake, so UnitDied must not be called before
        // this object's Start has run.
        enemies = new List<Interaction_Patrol>();
    }

    private void Update()
    {
    }

    //--------------------------------------------------------------------------
    //-- INTERNAL METHODS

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

    private void SpawnNewUnitDelayed( float delay, float speedModifier )
    {
        // The coroutine runs on this component, so deactivating or destroying the object ends the
        // wait.
        this.StartCoroutine( this.DoSpawnNewUnitDelayed( delay, speedModifier ) );
    }

    //-----------------------------
    private IEnumerator DoSpawnNewUnitDelayed( float delay, float speedModifier )
    {
        yield return new WaitForSeconds( delay );
    }
}
