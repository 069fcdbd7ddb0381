/*
 * Runs a kill-target level with random runners. While both levelRunning and gameStarted are set,
 * Update adds frame time and once per interval spawns a random runner, provided fewer than
 * maxEnemies are alive and killed plus alive stays below killCount. UnitDied counts each death and
 * reports the win the first time the count reaches killCount, unless cannotWin is set. UnitRemoved
 * drops a unit without counting it, which reopens a spawn slot.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class scrLevelControl_RavineHalfRiver : scrLevelControlBase
{
    //--------------------------------------------------------------------------
    //-- OTHER VARIABLES

    //Things the level controller should know about
    public GameObject[] runners;

    public GameObject[] fires;

    public bool cannotWin = false;  //This can be left on curly's side

    public int killCount = 0;

    public int maxEnemies;
    
    public GameObject troll;
    protected float trollSpawnTicker = 0.0f;
    public GameObject[] lightning;
    protected float lightningSpawnTicker = 0.0f;

    protected int unitsKilled = 0;

    /// <summary>
    /// Copied into timeTillSpawn in Awake, so changes after that are ignored.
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
                // The limit uses killed plus alive, not total spawned, so a removed unit gets
                // replaced. With killCount 10 and maxEnemies 4, 7 killed and 3 alive make 10 and
                // block spawning; if one of those 3 is removed, 7 + 2 = 9 allows another spawn.
                if ( enemies.Count < maxEnemies && unitsKilled + enemies.Count < killCount )
                {
                    SpawnNewUnit();
                }

                // Resets even when spawning is blocked, so the next try comes a full interval
                // later.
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
            // Set before the calls so that later deaths cannot report a second win.
            hasFinished = true;

            voManager.DidWin();

            // The score is the remaining seconds rounded up and doubled, floored at 0; for
            // example, 0.4 s left gives 2.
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
        // The int overload of Random.Range excludes its upper bound, so any runner prefab can be
        // chosen; runners must not be empty.
        GameObject unit = Instantiate( runners[Random.Range( 0, runners.Length )] );

        enemies.Add( unit.GetComponent<Interaction_Patrol>() );
    }

    /// <summary>
    /// Skips both caps that Update checks.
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
