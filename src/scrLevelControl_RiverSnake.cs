/*
 * Runs a level that is won by sinking a fixed list of boats. Awake sets the target to the number
 * of boat prefabs. While both levelRunning and gameStarted are set, Update launches the next boat
 * every 3 s until sunk plus afloat reaches that number. BoatDied, which this class overrides
 * instead of UnitDied, removes the boat, counts it, and reports the win once the count reaches the
 * boat total, unless cannotWin is set.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class scrLevelControl_RiverSnake : scrLevelControlBase
{
    //--------------------------------------------------------------------------
    //-- OTHER VARIABLES

    //Things the level controller should know about
    public GameObject[] crews;
    public GameObject[] boats;
    public GameObject[] fires;

    public bool cannotWin = false;  //This can be left on curly's side

    protected int unitsKilled = 0;
    /// <summary>
    /// Protected and overwritten in Awake, so the boat array alone determines the target.
    /// </summary>
    protected int killCount = 0;

    public scrObjectiveArrow arrTents;

    public GameObject riverPath;

    protected float timeTillSpawn = 3.0f;  //How long to wait between spawns
    protected float timeTickSpawn = 0.0f;

    protected List<scrBoatWakeFake> enemies;

    protected bool initialise = false;

    protected bool hasFinished = false;
    
    protected scrVoiceOverManager voManager;

    private bool tStar = false;
    private bool aStar = false;

    //--------------------------------------------------------------------------
    //-- MONOBEHAVIOUR METHODS

    private void Awake()
    {
        enemies = new List<scrBoatWakeFake>();
        // An empty boats array gives a target of 0, and then Update launches nothing.
        killCount = boats.Length;

        sTK = FindObjectOfType<scrTimeKeeper>();
        voManager = FindObjectOfType<scrVoiceOverManager>();
    }

    private void Start()
    {
    }

    private void Update()
    {
        if ( levelRunning && gameStarted )
        {
            timeTickSpawn += Time.deltaTime;

            if ( timeTickSpawn > timeTillSpawn )
            {
                // With three boats, launches use indices 0, 1 and 2; after that, sunk plus afloat
                // is 3, which is not below 3.
                if ( unitsKilled + enemies.Count < killCount )
                {
                    SpawnNewUnit();
                }

                // Resets even after every boat has launched.
                timeTickSpawn = 0.0f;
            }
        }
    }

    //---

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

    public override void BoatDied( scrBoatWakeFake unit )
    {
        enemies.Remove( unit );
        unitsKilled++;

        // hasFinished limits the win to a single report.
        if ( unitsKilled >= killCount && cannotWin == false && hasFinished == false )
        {
            hasFinished = true;

            voManager.DidWin();

            // The score is twice the remaining seconds rounded up, floored at 0.
            scrFlowControl.instance.LevelWin( Mathf.Max( Mathf.CeilToInt( sTK.GetTimeLeft() ) * 2, 0 ),
                scrMatchStats.instance,
                sTK.played,
                "null",
                tStar,
                aStar );
        }
    }

    //--

    private void SpawnNewUnit()
    {
        // Boats launch in order: those sunk and those afloat are the ones already launched.
        GameObject boat = Instantiate( boats[unitsKilled + enemies.Count] );

        enemies.Add( boat.GetComponent<scrBoatWakeFake>() );
    }

    /// <summary>
    /// Skips the check in Update, so callers must keep unitsKilled + enemies.Count below
    /// boats.Length or the index runs past the array.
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
