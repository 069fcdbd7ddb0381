/*
 * Runs a kill-target level with random runners. While both levelRunning and gameStarted are set,
 * Update adds frame time and once per interval spawns a random runner prefab, provided fewer than
 * maxEnemies are alive and killed plus alive is below killCount. UnitDied counts each death and
 * reports the win the first time the count reaches killCount, unless cannotWin is set. UnitRemoved
 * drops a unit without counting it, which lets a replacement spawn.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class scrLevelControl_Samurai_CastleInTheSky : scrLevelControlBase
{
    public GameObject[] runners;

    public GameObject[] fires;

    //Extra Leaders, runners are normal unit rush unit
    public Interaction_Patrol[] rushers;
    public Interaction_Patrol[] rushers2;

    public scrCrumble3[] mageTowers;
    public scrCrumble3 zeppelin;
    public scrCrumble3 barracks_1_1;
    public scrCrumble3 barracks_1_2;
    public scrCrumble3 barracks_2_1;

    public scrCrumble3 catapult_stage1;
    public scrCrumble3 crossbow_stage1;

    public GameObject[] stage1;
    public GameObject[] stage2;
    public GameObject[] stage3;
    public GameObject[] spawn1;
    public GameObject[] spawn2;
    public GameObject[] spawn2b;
    public GameObject[] spawn3;

    public scrObjectiveArrow arrWall;

    public bool cannotWin = false;  //This can be left on curly's side

    /// <summary>
    /// Serves as both the spawn limit and the kill total needed for the win.
    /// </summary>
    public int killCount = 0;

    /// <summary>
    /// Upper limit on live units; a value of 0 stops all spawning from Update.
    /// </summary>
    public int maxEnemies;

    protected int gameStage = 0;

    protected float gameStageChangeDelay = 0.0f;

    protected int unitsKilled = 0;

    protected bool completed = false;

    public float timeTillSpawnBase = 1.0f;  //How long to wait between spawns
    protected float timeTillSpawn;
    protected float timeTickSpawn = 0.0f;

    protected List<Interaction_Patrol> enemies;

    protected bool initialise = false;

    protected bool hasFinished = false;

    protected scrVoiceOverManager voManager;
    protected scrOrbitCameraController camManager;

    //--

    private bool tStar = false;
    private bool aStar = false;

    //--------------------------------------------------------------------------
    //-- MONOBEHAVIOUR METHODS

    private void Awake()
    {
        enemies = new List<Interaction_Patrol>();
        // Copied once, so editing timeTillSpawnBase later has no effect.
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

            // Because the comparison is strict and the tick resets to zero, the default 1 s
            // interval with 0.3 s frames gives spawn attempts at 1.2 s, 2.4 s and so on.
            if ( timeTickSpawn > timeTillSpawn )
            {
                // With killCount 20 and maxEnemies 5, 14 killed and 5 alive are blocked by the
                // live cap, while 17 killed and 3 alive are blocked by the total of 20.
                if ( enemies.Count < maxEnemies && unitsKilled + enemies.Count < killCount )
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
            // Set first so that further deaths cannot trigger a second win.
            hasFinished = true;

            voManager.DidWin();

            // The score is the seconds left rounded up and doubled, floored at 0; for example,
            // 30.0 s gives 60.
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
        // Frees a slot in both limits without counting a kill.
        enemies.Remove( unit );
    }

    public void UnitChanged( Interaction_Patrol unit )
    {
    }

    //--

    private void SpawnNewUnit()
    {
        // The int overload of Random.Range excludes its upper bound, so every prefab can be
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
