/*
 * Drives a wave level that ends on a kill target. While both levelRunning and gameStarted are set,
 * Update adds frame time and, once per interval, spawns the next runner prefab in turn under
 * runnersRoot. It does so only while fewer than maxEnemies are alive and fewer than killCount have
 * been spawned. UnitDied takes each death off the live list and counts it. The first time the
 * count reaches killCount, unless cannotWin is set, it plays the win voice and reports the win
 * with a time-based score. StartControl sets both flags, while StartAsyncControl sets only
 * levelRunning.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class scrLevelControl_Async_GraveyardShift : scrLevelControlBase
{
    //--------------------------------------------------------------------------
    //-- OTHER VARIABLES

    //Things the level controller should know about
    public GameObject[] runners;
    public GameObject runnersRoot;

    public Interaction_Patrol[] rushers;

    public scrCrumble3[] specials;
    public GameObject specialsRoot;
    public GameObject[] fires;

    public bool cannotWin = false;  //This can be left on curly's side

    /// <summary>
    /// Serves twice: as the total spawn limit in Update and as the kill total UnitDied needs for a
    /// win.
    /// </summary>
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

    [Header("SFX")]
    public scrAudioMute sfxZombies;

    private int lastSpawnIndex = 0;

    private bool tStar = false;
    private bool aStar = false;

    //--------------------------------------------------------------------------
    //-- MONOBEHAVIOUR METHODS

    private void Awake()
    {
        enemies = new List<Interaction_Patrol>();
        // Copied once here, so editing timeTillSpawnBase after Awake does not change the spawn
        // interval.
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

            // The tick resets to zero rather than subtracting the interval, and it resets even
            // when the caps block a spawn, so a blocked attempt waits a full interval again.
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
    
    public override void StartAsyncControl()
    {
        // gameStarted stays false here, so Update spawns nothing until StartControl runs.
        levelRunning = true;
    }

    public override void EndControl()
    {
        levelRunning = false;
    }

    //--

    public override void UnitDied( Interaction_Patrol unit )
    {
        enemies.Remove( unit );
        // Every reported death is counted, even one for a unit not in enemies, because the
        // increment does not depend on Remove finding the unit.
        unitsKilled++;

        if ( unitsKilled >= killCount && cannotWin == false && hasFinished == false )
        {
            // Set before the win calls so that a later death cannot report the win again.
            hasFinished = true;

            voManager.DidWin();

            // The score is twice the remaining seconds rounded up, floored at zero. With 12.3 s
            // left it is 13 * 2 = 26; with -4.5 s it is -8, which becomes 0.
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
        GameObject unit = Instantiate( runners[lastSpawnIndex], runnersRoot.transform );
        // Wraps the prefab index, so with three prefabs the spawns cycle 0, 1, 2, 0. runners must
        // not be empty.
        lastSpawnIndex = ( lastSpawnIndex + 1 ) % runners.Length;

        enemies.Add( unit.GetComponent<Interaction_Patrol>() );
        spawnCount++;
    }
    
    /// <summary>
    /// Spawns after the delay without the maxEnemies and killCount checks that Update applies.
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
