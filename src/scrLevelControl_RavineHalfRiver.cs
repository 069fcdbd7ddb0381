using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Ravine Half River controller. Runners spawn at intervals alongside timed troll and lightning
/// events.
/// </summary>
public class scrLevelControl_RavineHalfRiver : scrLevelControlBase
{
    //--------------------------------------------------------------------------
    //-- OTHER VARIABLES

    //Things the level controller should know about
    public GameObject[] runners;

    public GameObject[] fires;

    /// <summary>
    /// When true, the level never reports a win.
    /// </summary>
    public bool cannotWin = false;  //This can be left on curly's side

    public int killCount = 0;

    public int maxEnemies;
    
    public GameObject troll;
    /// <summary>
    /// Time accumulated toward the next troll spawn.
    /// </summary>
    protected float trollSpawnTicker = 0.0f;
    public GameObject[] lightning;
    /// <summary>
    /// Time accumulated toward the next lightning spawn.
    /// </summary>
    protected float lightningSpawnTicker = 0.0f;

    protected int unitsKilled = 0;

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

    [Header("Awards")]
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
