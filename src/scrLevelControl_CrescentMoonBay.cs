/*
 * Runs a crown level from Update: first the gate, then the crown, then its return. Every frame the
 * boats move only while levelRunning is set. UnitDied clears gateAlive when the dying unit is
 * named Gate; from then on the crown arrow shows and BlockPathCellsPeriod("BossRush") is called on
 * the scrGraphPath each pass. UnitChanged records a unit whose carried item, health and building
 * state the next Update inspects; if that unit let go while still alive, the return arrow and zone
 * switch on. While the return arrow is visible, a sphere cast at goReturnZone looks for a unit
 * carrying nothing there, which starts the win sequence: the crown is despawned, the timer paused
 * and the voice played, with a delayed LevelWin on a repeat return, then a camera push and the
 * queen turning toward this object. Crew spawn every 3 s while fewer than killCount are alive.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class scrLevelControl_CrescentMoonBay : scrLevelControlBase
{
    //--------------------------------------------------------------------------
    //-- OTHER VARIABLES

    //Things the level controller should know about
    public GameObject[] crews;
    public GameObject[] boats;
    public GameObject[] fires;

    public bool cannotWin = false;  //This can be left on curly's side

    /// <summary>
    /// Used here as a cap on live crew, not as a kill target: UnitDied counts kills, but nothing
    /// compares them with killCount.
    /// </summary>
    public int killCount = 0;

    protected int unitsKilled = 0;

    public scrObjectiveArrow arrTents;
    public scrObjectiveArrow arrGate;
    public scrObjectiveArrow arrCrown;
    public scrObjectiveArrow arrReturn;

    public GameObject goReturnZone;

    /// <summary>
    /// Fixed at 3 s; no base field sets it from the Inspector.
    /// </summary>
    protected float timeTillSpawn = 3.0f;  //How long to wait between spawns
    protected float timeTickSpawn = 0.0f;

    protected List<Interaction_Patrol> enemies;

    /// <summary>
    /// Cleared by UnitDied for a unit named Gate; nothing in this class sets it back to true.
    /// </summary>
    protected bool gateAlive = true;

    /// <summary>
    /// getCrown flags a carrier reported by UnitChanged that is waiting for one Update pass.
    /// hadCrown marks that a carrier let go while alive, and the gate-down block later consumes it.
    /// firstTimeCrown separates the first return from later ones.
    /// </summary>
    protected bool getCrown = false;
    protected bool hadCrown = false;
    protected bool firstTimeCrown = false;

    protected Interaction_Patrol getCrownUnit;

    protected bool initialise = false;

    protected bool hasFinished = false;

    protected scrVoiceOverManager voManager;

    private bool tStar = false;
    private bool aStar = false;

    //--------------------------------------------------------------------------
    //-- MONOBEHAVIOUR METHODS

    private void Awake()
    {
        enemies = new List<Interaction_Patrol>();

        sTK = FindObjectOfType<scrTimeKeeper>();
        voManager = FindObjectOfType<scrVoiceOverManager>();
    }

    private void Start()
    {
    }

    private void Update()
    {
        // Process the Boats
        foreach ( GameObject boat in boats )
        {
            // Looked up every frame, so each boat needs a MovementController_Boat in its children.
            // Because doMove follows levelRunning, the boats halt once EndControl runs.
            MovementController_Boat movCont_Boat = boat.GetComponentInChildren<MovementController_Boat>();
            movCont_Boat.doMove = levelRunning;
        }

        // gameStarted is not checked, so levelRunning alone lets this logic run.
        if ( levelRunning )
        {
            timeTickSpawn += Time.deltaTime;

            if ( getCrown )
            {
                // Uses Unity's null comparison, which is true once the unit's object is destroyed;
                // in that case the pending check is dropped.
                if ( getCrownUnit == null )
                {
                    getCrown = false;
                }
                else
                {
                    // Hide the Gate Arrow
                    arrGate.visible = false;

                    // Any of the three conditions ends the carry. Otherwise the else branch below
                    // clears getCrown but keeps getCrownUnit, so the unit is checked again only
                    // after another UnitChanged call.
                    if ( getCrownUnit.carriedItem == null   // No longer carrying the crown
                        || getCrownUnit.health <= 0           // No longer alive
                        || getCrownUnit.buildStructure != null ) // Started building something
                    {
                        // getCrown is always true at this point, so this branch runs only for a
                        // carrier still alive: one that dies with the crown brings no return arrow.
                        if ( getCrownUnit.health > 0 || !getCrown )
                        {
                            // Untoggle the Crown Arrow
                            arrCrown.visible = false;

                            // Toggle the Return Arrow
                            arrReturn.visible = true;

                            // Toggle the Return Zone
                            arrReturn.tolerance = true;

                            // Read by the gate-down block on a later pass, which brings the crown
                            // arrow back and hides the return arrow and zone again.
                            hadCrown = true;
                        }

                        // Get rid of the unit
                        if ( getCrown )
                        {
                            // The carrier leaves the live list without counting as a kill, which
                            // frees a spawn slot; it is then told to retreat.
                            this.UnitRemoved( getCrownUnit );
                            getCrownUnit.DoRetreat();
                        }

                        // Cleared so this unit is not inspected again unless UnitChanged reports
                        // it anew.
                        getCrownUnit = null;

                        getCrown = false;
                    }
                    else
                    {
                        getCrown = false;
                    }
                }
            }
            // See if we're actually dead
            else
            {
                // Runs on every pass while the gate is down and no carrier check is pending, so
                // the crown arrow is shown again and the path block applied again each frame.
                if ( this.gateAlive == false )
                {
                    arrTents.visible = false;
                    arrGate.visible = false;
                    arrCrown.visible = true;

                    this.gameObject.GetComponent<scrGraphPath>().BlockPathCellsPeriod( "BossRush" );
                }
                else
                {
                    arrTents.visible = false;
                    arrGate.visible = true;
                    arrCrown.visible = false;
                }

                if ( cannotWin == false )
                {

                    // The return check runs while the return arrow is up: from the moment a
                    // carrier lets go alive until the pass that consumes hadCrown or a return
                    // hides the arrow.
                    if ( this.arrReturn.visible == true )
                    {
                        Ray ray = new Ray( this.goReturnZone.transform.position, this.goReturnZone.transform.forward );
                        // Sphere of radius 2 cast along the zone's forward axis, no further than
                        // the zone's own size.
                        RaycastHit[] hits = Physics.SphereCastAll( ray, 2.0f, 2.0f );

                        for ( int i = 0; i < hits.Length; i++ )
                        {
                            RaycastHit hit = hits[i];
                            // The hit collider may sit on a child, so the patrol component is
                            // searched for up the parent chain.
                            Interaction_Patrol unit = hit.collider.gameObject.GetComponentInParent<Interaction_Patrol>();

                            if ( unit )
                            {
                                // A unit inside the zone with nothing carried counts as the
                                // return; units still carrying are skipped.
                                if ( unit.carriedItem == null )
                                {
                                    //WIN THE GAME

                                    this.UnitRemoved( unit );
                                    
                                    ////Make crown go away
                                    Interaction_Item crown = this.goReturnZone.GetComponentInChildren<Interaction_Item>();
                                    // Expects an Interaction_Item somewhere below goReturnZone.
                                    crown.DoDespawn();

                                    //variables
                                    if ( this.firstTimeCrown == false )
                                    {
                                        // The first return pauses the countdown without calling
                                        // LevelWin; the win is scheduled only on a later return.
                                        this.firstTimeCrown = true;

                                        if ( sTK.timerRunning )
                                            sTK.PauseCountDown();
                                    }
                                    else
                                    {
                                        if ( sTK.timerRunning )
                                            sTK.PauseCountDown();

                                        // LevelWin runs 1 s later with twice the remaining seconds
                                        // rounded up, floored at 0; for example, 7.2 s left gives
                                        // 16.
                                        DG.Tweening.DOVirtual.DelayedCall( 1.0f, () =>
                                        {
                                            scrFlowControl.instance.LevelWin( Mathf.Max( Mathf.CeilToInt( sTK.GetTimeLeft() ) * 2, 0 ),
                                                scrMatchStats.instance,
                                                sTK.played,
                                                "null",
                                                tStar,
                                                aStar );
                                        } );
                                    }

                                    //QUEUE CURLY SPEECH
                                    voManager.DidWin();
                                    this.hasFinished = true;

                                    //Make push off
                                    DG.Tweening.DOVirtual.DelayedCall( 3.25f, delegate()
                                    {
                                        scrCamOrbit camOrbit = FindObjectOfType<scrCamOrbit>();

                                        while ( camOrbit == null )
                                        {
                                            camOrbit = FindObjectOfType<scrCamOrbit>();
                                        }

                                        // Fires at 3.25 s, before the queen is moved at 4 s.
                                        camOrbit.PushProximity( 1.0f, 0.5f, 1.0f );
                                    } );
                                    DG.Tweening.DOVirtual.DelayedCall( 4.0f, delegate()
                                    {
                                        // Each statement looks up the object named CurlyQueen
                                        // again, so it must exist and carry scrQueenMove.
                                        GameObject.Find( "CurlyQueen" ).GetComponent<scrQueenMove>().enable = true;
                                        GameObject.Find( "CurlyQueen" ).GetComponent<scrQueenMove>().moveSpeed = 2.0f;

                                        Vector3 move = this.gameObject.transform.position - GameObject.Find( "CurlyQueen" ).transform.position;
                                        // Zeroing y keeps the queen level. With this object at
                                        // (10, 5, 0) and the queen at the origin, she faces (1, 0,
                                        // 0) rather than tilting upward.
                                        move.y = 0.0f;
                                        GameObject.Find( "CurlyQueen" ).transform.forward = move.normalized;
                                    } );

                                    // Hides the return arrow and stops at this unit, so the win
                                    // block cannot fire again through this path.
                                    this.arrReturn.visible = false;
                                    break;
                                }
                            }
                        }
                    }

                    // killCount caps live crew here, and the tick resets only when no carrier
                    // check is pending.
                    if ( timeTickSpawn > timeTillSpawn )
                    {
                        if ( enemies.Count < killCount )
                        {
                            SpawnNewUnit();
                        }

                        if ( getCrown == false )
                            timeTickSpawn = 0.0f;
                    }

                    if ( gateAlive == false )
                    {
                        if ( getCrown == false )
                        {
                            // A carrier that let go alive resets the crown step: the crown arrow
                            // comes back on, the return arrow and zone go off, the time keeper
                            // component is enabled, and the TotalKO timer is unpaused when one is
                            // running.
                            if ( hadCrown == true )
                            {
                                hadCrown = false;

                                // Toggle the Crown Arrow
                                arrCrown.visible = true;

                                // Toggle the Return Arrow
                                arrReturn.visible = false;

                                // Toggle the Return Zone
                                arrReturn.tolerance = false;

                                // Start Countdown timer
                                if ( sTK != null )
                                    this.sTK.enabled = true;

                                // Unpauses only when a TotalKO instance exists and reports
                                // running.
                                if ( scrTotalKOControl.HasInstance && scrTotalKOControl.instance.running )
                                    scrTotalKOControl.instance.UnPauseTotalKOTimer();
                            }
                            else
                            {
                                // Get rid of the unit
                                GameObject crown = this.goReturnZone.GetComponentInChildren<Interaction_Item>().gameObject;
                                // finished is true when the zone's Animation is not playing; the
                                // crown object is destroyed only while that animation still plays.
                                bool finished = !this.goReturnZone.GetComponentInChildren<Animation>().isPlaying;
                                if ( !finished )
                                {
                                    Destroy( crown );
                                }
                            }
                        }
                        else
                        {
                            getCrown = false;
                        }

                    }
                }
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
        unitsKilled++;

        // The gate is recognised by its object name, so a unit with any other name never clears
        // gateAlive.
        if ( unit.name == "Gate" )
            gateAlive = false;
    }

    /// <summary>
    /// Drops a unit from the live list without counting a kill, which makes room for another spawn.
    /// </summary>
    public void UnitRemoved( Interaction_Patrol unit )
    {
        enemies.Remove( unit );
    }

    /// <summary>
    /// Only records the unit; the next Update performs the checks.
    /// </summary>
    public void UnitChanged( Interaction_Patrol unit )
    {
        getCrownUnit = unit;
        getCrown = true;
    }

    //--

    private void SpawnNewUnit()
    {
        // The int overload of Random.Range excludes its upper bound, so every crew prefab can be
        // picked. With no parent given, the crew keeps the prefab's own position.
        GameObject crew = Instantiate( crews[Random.Range( 0, crews.Length )] );

        enemies.Add( crew.GetComponent<Interaction_Patrol>() );
    }

    /// <summary>
    /// Spawns after the delay without the tick or the killCount cap.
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
