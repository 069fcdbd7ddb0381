/*
 * Runs a kill-target level that alternates between two runner pools. While both levelRunning and
 * gameStarted are set, Update adds frame time and once per interval spawns a unit if fewer than
 * maxEnemies are alive and fewer than killCount have been spawned. Even spawns draw from runners
 * and odd ones from runnersb, each picked at random and parented under runnersRoot. UnitDied
 * counts deaths and reports the win once the count reaches killCount, unless cannotWin is set.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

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

    public bool cannotWin = false;  //This can be left on curly's side

    public int killCount = 0;   //Total enemies to fight
    
    /// <summary>
    /// Limit on live units; spawning pauses at this count until a unit dies or is removed.
    /// </summary>
    public int maxEnemies;

    protected int spawnCount = 0;   //Enemies that have spawned

    public scrCrumble3 catapult_stage1;
    public scrCrumble3 crossbow_stage1;

    protected int unitsKilled = 0;  //Enemies that have been killed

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
        enemies = new List<Interaction_Patrol>();
        // Copied once in Awake, so later changes to the base value are ignored.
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

            // The tick resets to zero even when a cap blocks the spawn, so a blocked attempt waits
            // a full interval again.
            if ( timeTickSpawn > timeTillSpawn )
            {
                // spawnCount never goes down, so with killCount 12 no more than 12 units come from
                // Update.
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
            // Set first so that further deaths cannot report the win again.
            hasFinished = true;

            voManager.DidWin();

            // The score is the seconds left rounded up and doubled, floored at 0; for example,
            // 15.2 s gives 32.
            scrFlowControl.instance.LevelWin( Mathf.Max( Mathf.CeilToInt( sTK.GetTimeLeft() ) * 2, 0 ),
                scrMatchStats.instance,
                sTK.played,
                "null",
                tStar,
                aStar );
        }
    }

    public void UnitRemoved( Interaction_Patrol unit )
    {
        // The unit is already counted in spawnCount, so no replacement spawns for it.
        enemies.Remove( unit );
    }

    public void UnitChanged( Interaction_Patrol unit )
    {
    }

    //--

    private void SpawnNewUnit()
    {
        // A spawnCount of 0 picks runners, 1 picks runnersb, and 2 picks runners again; both pools
        // must be non-empty.
        GameObject[] pool = ( spawnCount % 2 == 0 ) ? runners : runnersb;

        GameObject unit = Instantiate( pool[Random.Range( 0, pool.Length )], runnersRoot.transform );

        enemies.Add( unit.GetComponent<Interaction_Patrol>() );
        spawnCount++;
    }

    /// <summary>
    /// Skips both caps, although the spawn still advances spawnCount.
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
