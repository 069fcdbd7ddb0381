using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Serializable so the wave table can be edited in the inspector.
/// </summary>
[System.Serializable]
public class EndlessWaveData
{
    // How many regular orcs to spawn
    public int waveSpawnCount;

    // How many special orcs to spawn
    public int waveSpawnSpecial1;
    /// <summary>
    /// Count of the second special type per wave.
    /// </summary>
    public int waveSpawnSpecial2;

    // How long to wait between spawns
    public float waveSpawnInterval;

    // How much randomness to add to the wait timer
    public float waveSpawnRandom;

    //How fast the orcs will move this wave
    public float waveMoveSpeed;
}

/// <summary>
/// Endless Frozen Dead controller. It runs through the waves table, mixing regular runners, witches
/// and trolls.
/// </summary>
public class scrLevelControl_Endless_FrozenDead : scrLevelControlBase
{
    //--------------------------------------------------------------------------
    //-- OTHER VARIABLES
    
    //Things the level controller should know about
    public GameObject[] runners;
    public GameObject runnersRoot;
    
    public GameObject[] witches;
    public GameObject[] trolls;

    public Interaction_Patrol[] rushers;
    
    public GameObject[] fires;

    /// <summary>
    /// When true, the level never reports a win.
    /// </summary>
    public bool cannotWin = false;  //This can be left on curly's side

    public int killCount = 0;

    /// <summary>
    /// Cap on how many enemies are alive at once.
    /// </summary>
    public int maxEnemies;

    /// <summary>
    /// Running total of units spawned. It is separate from unitsKilled.
    /// </summary>
    protected int spawnCount = 0;

    public scrCrumble3 catapult_stage1;
    public scrCrumble3 crossbow_stage1;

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

    [Header("SFX")]
    public scrAudioMute sfxZombies;

    /// <summary>
    /// Index into waves. It must stay below waves.Length whenever a wave entry is read.
    /// </summary>
    [Header("Data")]

    // The current wave we're running
    protected int currWaveIndex = 0;

    // How many enemies have spawned this wave
    protected int currWaveSpawns = 0;

    // When to spawn the next wave Witch
    protected int currWaveWitchSpan = 0;

    // When to spawn the next wave Troll
    protected int currWaveTrollSpan = 0;

    // How many times has the wave been redone?
    protected int currWaveRedo = 0;

    //The wave data
    public EndlessWaveData[] waves;

    //--
    private int lastSpawnIndex = 0;

    private bool tStar = false;
    private bool aStar = false;

    //--------------------------------------------------------------------------
    //-- MONOBEHAVIOUR METHODS

    private void Awake()
    {
        enemies = new List<Interaction_Patrol>();
        timeTillSpawn = timeTillSpawnBase;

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
                if ( enemies.Count < maxEnemies && spawnCount < killCount )
                {
                    SpawnNewUnit();
                }

                timeTickSpawn = 0.0f;
            }
        }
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

        if ( unitsKilled >= killCount && cannotWin == false && hasFinished == false )
        {
            hasFinished = true;

            voManager.DidWin();

            scrFlowControl.instance.LevelWin( Mathf.Max( Mathf.CeilToInt( sTK.GetTimeLeft() ) * 2, 0 ),
                scrMatchStats.instance,
                sTK.played,
                "null",
                tStar,
                aStar );
        }
    }

    /// <summary>
    /// Takes a unit out of tracking without counting it as a kill.
    /// </summary>
    public void UnitRemoved( Interaction_Patrol unit )
    {
        enemies.Remove( unit );
    }

    public void UnitChanged( Interaction_Patrol unit )
    {
    }

    //--

    private void SpawnNewUnit()
    {
        GameObject unit = Instantiate( runners[lastSpawnIndex], runnersRoot.transform );
        lastSpawnIndex = ( lastSpawnIndex + 1 ) % runners.Length;

        enemies.Add( unit.GetComponent<Interaction_Patrol>() );
        spawnCount++;
    }

    private void SpawnWitch()
    {
    }

    private void SpawnTroll()
    {
    }

    /// <summary>
    /// Each call starts its own coroutine. Pending spawns are cancelled if this component stops.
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
