using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// First Contact controller. Runners come from two pools, and a total kill count limits how many
/// spawn.
/// </summary>
public class scrLevelControl_Samurai_FirstContact : scrLevelControlBase
{
    //--------------------------------------------------------------------------
    //-- OTHER VARIABLES

    //Things the level controller should know about
    public GameObject[] runners;
    public GameObject[] runnersb;
    public GameObject runnersRoot;
    
    public Interaction_Patrol[] rushers;

    public GameObject[] fires;

    /// <summary>
    /// When true, the level never reports a win.
    /// </summary>
    public bool cannotWin = false;  //This can be left on curly's side

    public int killCount = 0;   //Total enemies to fight
    
    /// <summary>
    /// Cap on how many enemies are alive at once, separate from the total in killCount.
    /// </summary>
    public int maxEnemies;

    /// <summary>
    /// Kept apart from unitsKilled.
    /// </summary>
    protected int spawnCount = 0;   //Enemies that have spawned

    public scrCrumble3 catapult_stage1;
    public scrCrumble3 crossbow_stage1;

    protected int unitsKilled = 0;  //Enemies that have been killed

    /// <summary>
    /// Base gap in seconds between spawns. timeTillSpawn holds the value actually in use.
    /// </summary>
    public float timeTillSpawnBase = 1.0f;  //How long to wait between spawns
    protected float timeTillSpawn;
    protected float timeTickSpawn = 0.0f;

    protected List<Interaction_Patrol> enemies;

    protected bool initialise = false;

    protected bool hasFinished = false;

    protected scrVoiceOverManager voManager;

    //--

    [Header("Time and Score Awards")]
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

    public override void UnitDied( Interaction_Patrol unit )
    {
    }

    /// <summary>
    /// Takes a unit out of tracking without counting it as a kill.
    /// </summary>
    public void UnitRemoved( Interaction_Patrol unit )
    {
    }

    public void UnitChanged( Interaction_Patrol unit )
    {
    }

    //--

    private void SpawnNewUnit()
    {
    }

    /// <summary>
    /// Each call starts its own coroutine, so several spawns can be pending at once.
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
