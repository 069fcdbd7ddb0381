/*
 * Handles spawning and the kill target for a two-sided hill map. While both levelRunning and
 * gameStarted are set, Update adds frame time and, once per interval, spawns a unit if fewer than
 * maxEnemies are alive and fewer than killCount have been spawned in total. SpawnNewUnit
 * alternates between the left and right prefab pools and parents each unit under its side's root.
 * UnitDied counts each death and reports the win once the count reaches killCount, unless
 * cannotWin is set. UnitRemoved drops a unit without counting it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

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

    public bool cannotWin = false;  //This can be left on curly's side

    /// <summary>
    /// Serves as both the total spawn limit and the number of kills needed to win.
    /// </summary>
    public int killCount = 0;

    public int maxEnemies;

    protected int spawnCount = 0;
    protected int unitsKilled = 0;

    /// <summary>
    /// Copied into timeTillSpawn in Awake, so later edits have no effect.
    /// </summary>
    public float timeTillSpawnBase = 1.0f;  //How long to wait between spawns
    protected float timeTillSpawn;
    protected float timeTickSpawn = 0.0f;

    protected List<Interaction_Patrol> enemies;

    protected bool initialise = false;

    protected bool hasFinished = false;

    protected scrVoiceOverManager voManager;

    protected int scoreLeft;
    protected int scoreRight;

    protected int lastCaptureWasFriendly = 0;

    protected float scoreTicker;

    public float gameTimeLimit;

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

            // The tick resets to zero even when a cap blocks the spawn, so a blocked attempt waits
            // a full interval again.
            if ( timeTickSpawn > timeTillSpawn )
            {
                // spawnCount never goes down, so a unit dropped through UnitRemoved is not
                // replaced.
                if ( enemies.Count < maxEnemies && spawnCount < killCount )
                {
                    SpawnNewUnit();
                }

                timeTickSpawn = 0.0f;
            }
        }
    }

    //---

    private void ProcessUnitsInCollider(SphereCollider collider)
    {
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
            // Set first so that later deaths cannot report the win a second time.
            hasFinished = true;

            voManager.DidWin();

            // The score is the remaining seconds rounded up and doubled, floored at 0; for
            // example, 9.5 s left gives 20.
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
        enemies.Remove( unit );
    }

    public void UnitChanged( Interaction_Patrol unit )
    {
    }

    //--

    private void SpawnNewUnit()
    {
        // Sides take turns: even spawns come from the left, odd ones from the right.
        GameObject[] pool = ( lastSpawnIndex % 2 == 0 ) ? runnersLeft : runnersRight;
        GameObject root = ( lastSpawnIndex % 2 == 0 ) ? runnersLeftRoot : runnersRightRoot;

        // The pool index advances once per pair of spawns. With two left and three right prefabs,
        // spawns go L0, R0, L1, R1, L0, R2, L1, R0. Both pools must be non-empty.
        GameObject unit = Instantiate( pool[( lastSpawnIndex / 2 ) % pool.Length], root.transform );
        // A single increment per spawn is what makes the side alternate.
        lastSpawnIndex++;

        enemies.Add( unit.GetComponent<Interaction_Patrol>() );
        spawnCount++;
    }

    private void SpawnHero()
    {
    }


    /// <summary>
    /// Goes straight to SpawnNewUnit after the delay, without the maxEnemies and killCount checks.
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
