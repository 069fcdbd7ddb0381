/*
 * Ends a level on a kill target without spawning anything itself. Update is empty, and the count
 * grows only through UnitDied. Each reported death comes off the live list and is counted; the
 * first time the count reaches killCount, unless cannotWin is set, the win voice plays and
 * LevelWin receives a time-based score. Start, not Awake, finds the time keeper and voice manager
 * and creates the list.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class scrLevelControl_HelmsKeep : scrLevelControlBase
{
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

    /// <summary>
    /// If left at 0 in the Inspector, the first reported death wins the level.
    /// </summary>
    public int killCount; //numebr that need to die to finish

    protected int bornCount = 0;  //number that has been created

    protected float timeTillSpawn = 3.0f;  //How long to wait between spawns
    protected float timeTickSpawn = 0.0f;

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
    protected scrOrbitCameraController camManager;

    private bool tStar = false;
    private bool aStar = false;

    //--------------------------------------------------------------------------
    //-- MONOBEHAVIOUR METHODS

    private void Start()
    {
        // UnitDied relies on all three, so it must not run before this object's Start.
        enemies = new List<Interaction_Patrol>();

        sTK = FindObjectOfType<scrTimeKeeper>();
        voManager = FindObjectOfType<scrVoiceOverManager>();
    }

    private void Update()
    {
    }

    //---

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
        unitsKilled++;

        // hasFinished lets the win fire once, even when more deaths follow.
        if ( unitsKilled >= killCount && cannotWin == false && hasFinished == false )
        {
            hasFinished = true;

            voManager.DidWin();

            // The score is twice the remaining seconds rounded up, floored at 0; for example, 20.1
            // s left gives 42.
            scrFlowControl.instance.LevelWin( Mathf.Max( Mathf.CeilToInt( sTK.GetTimeLeft() ) * 2, 0 ),
                scrMatchStats.instance,
                sTK.played,
                "null",
                tStar,
                aStar );
        }
    }

    //--

    private void SpawnNewUnitDelayed( float delay, float speedModifier )
    {
        this.StartCoroutine( this.DoSpawnNewUnitDelayed( delay, speedModifier ) );
    }
    
    //-----------------------------
    private IEnumerator DoSpawnNewUnitDelayed( float delay, float speedModifier )
    {
        yield return new WaitForSeconds( delay );
    }
}
