using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Multiplayer King of the Hill controller. Left and right sides each have their own runners,
/// rushers, voice, flag and tower.
/// </summary>
public class scrLevelControl_Multiplayer_KotH_01 : scrLevelControlBase
{
    //--------------------------------------------------------------------------
    //-- OTHER VARIABLES

    //Things the level controller should know about
    public GameObject[] runnersLeft;
    public GameObject runnersLeftRoot;

    public Interaction_Patrol[] rushersLeft;
    
    public GameObject[] runnersRight;
    public GameObject runnersRightRoot;

    public Interaction_Patrol[] rushersRight;

    // Heroes
    public GameObject[] heroes;

    public GameObject[] fires;

    /// <summary>
    /// When true, the level never reports a win.
    /// </summary>
    public bool cannotWin = false;  //This can be left on curly's side

    public int killCount = 0;

    public int maxEnemies;

    protected int spawnCount = 0;
    protected int unitsKilled = 0;

    public float timeTillSpawnBase = 1.0f;  //How long to wait between spawns
    protected float timeTillSpawn;
    protected float timeTickSpawn = 0.0f;

    protected List<Interaction_Patrol> enemies;

    protected bool initialise = false;

    protected bool hasFinished = false;

    protected scrVoiceOverManager voManager;

    /// <summary>
    /// Scores are kept per side.
    /// </summary>
    protected int scoreLeft;
    protected int scoreRight;

    /// <summary>
    /// Stored as an int and holds the result of the last capture.
    /// </summary>
    protected int lastCaptureWasFriendly = 0;

    /// <summary>
    /// Accumulates time for awarding score.
    /// </summary>
    protected float scoreTicker;

    /// <summary>
    /// Match length.
    /// </summary>
    public float gameTimeLimit;

    /// <summary>
    /// Units inside this sphere are the ones processed for holding the hill.
    /// </summary>
    public SphereCollider hillCollider;

    // Who is the left player
    public VoiceOverRace leftPlayerVoice;
    public GameObject leftPlayerFlag;
    public scrTowerBehaviour leftPlayerTower;

    // Who is the right player
    public VoiceOverRace rightPlayerVoice;
    public GameObject rightPlayerFlag;
    public scrTowerBehaviour rightPlayerTower;
    
    //--


    private int lastSpawnIndex = 0;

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

    private void ProcessUnitsInCollider(SphereCollider collider)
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

    private void SpawnHero()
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
