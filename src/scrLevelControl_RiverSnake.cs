using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// River Snake controller. Enemies here are boats, tracked as scrBoatWakeFake and reported through
/// BoatDied.
/// </summary>
public class scrLevelControl_RiverSnake : scrLevelControlBase
{
    //--------------------------------------------------------------------------
    //-- OTHER VARIABLES

    //Things the level controller should know about
    public GameObject[] crews;
    public GameObject[] boats;
    public GameObject[] fires;

    /// <summary>
    /// When true, the level never reports a win.
    /// </summary>
    public bool cannotWin = false;  //This can be left on curly's side

    protected int unitsKilled = 0;
    /// <summary>
    /// Not public here, unlike the other levels, so it cannot be set in the inspector.
    /// </summary>
    protected int killCount = 0;

    public scrObjectiveArrow arrTents;

    /// <summary>
    /// Path the boats follow along the river.
    /// </summary>
    public GameObject riverPath;

    protected float timeTillSpawn = 3.0f;  //How long to wait between spawns
    protected float timeTickSpawn = 0.0f;

    /// <summary>
    /// Tracks boats rather than Interaction_Patrol units.
    /// </summary>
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
    }

    private void Start()
    {
    }

    private void Update()
    {
    }

    //---

    //--------------------------------------------------------------------------
    //-- INTERNAL METHODS

    private void CommenceGame()
    {
        // Only flags the game as started.
        gameStarted = true;
    }

    //--------------------------------------------------------------------------
    //-- EXTERNAL METHODS

    public override void StartControl()
    {
    }

    private void DoStartControl()
    {
    }

    public override void EndControl()
    {
    }

    //--

    public override void BoatDied( scrBoatWakeFake unit )
    {
    }

    //--

    private void SpawnNewUnit()
    {
    }

    /// <summary>
    /// Each call starts its own coroutine.
    /// </summary>
    private void SpawnNewUnitDelayed( float delay )
    {
        this.StartCoroutine( this.DoSpawnNewUnitDelayed( delay ) );
    }

    //-----------------------------
    private IEnumerator DoSpawnNewUnitDelayed( float delay )
    {
        // Wait in scaled time before spawning.
        yield return new WaitForSeconds( delay );

        this.SpawnNewUnit();
    }
}
