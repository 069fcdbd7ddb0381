/*
 * Builds a level's scene from nothing and then plays it on demand. The constructor clears the old
 * scene and creates the shared game objects. It fills the level's public string and class-typed
 * fields by reflection and applies name=value settings. Only then does it activate the level, so
 * the level wakes with its fields in place. Run advances frames of frameLength, and after each
 * frame Track adds newly appeared units and boats to spawned. Kill, FellGate, Take and Drop act on
 * those units and tell the level through UnitDied, BoatDied or a reflected UnitChanged, and Show
 * prints the state they leave.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// The host's part: lays out a level's scene on the Unity stand-in as the scene file would, and plays
/// the rest of the game around the level (units dying, the gate falling, the crown taken and dropped).
/// </summary>
public class LevelScene
{
    /// <summary>
    /// Seconds per frame that Run steps, so run 2.5 becomes 25 frames.
    /// </summary>
    public const float frameLength = 0.1f;

    public scrLevelControlBase level;
    public GameObject returnZone;
    public Interaction_Patrol gate;
    public scrTimeKeeper timeKeeper;
    public scrVoiceOverManager voiceOver;
    public scrFlowControl flowControl;
    public scrCamOrbit camOrbit;
    public scrQueenMove queen;

    /// <summary>
    /// Units and boats that the level spawned, oldest first.
    /// </summary>
    public List<Component> spawned = new List<Component>();

    /// <summary>
    /// Unit chosen by the last Take; Drop checks that it is still alive and still holds an item
    /// before acting on it.
    /// </summary>
    public Interaction_Patrol carrier;

    /// <summary>
    /// Every unit and boat component that Track has seen, so each is added to spawned at most once;
    /// those present when the constructor ends are recorded here without being reported.
    /// </summary>
    protected HashSet<Component> known = new HashSet<Component>();
    /// <summary>
    /// Inactive root for array-entry units, and for RiverSnake's boats; the frame loop's Start and
    /// Update skip them while they stay under it.
    /// </summary>
    protected GameObject templates;
    /// <summary>
    /// Count of array entries placed so far across all arrays; it spaces units 3 apart along x.
    /// </summary>
    protected int placed = 0;

    public LevelScene( Type levelType, params string[] settings )
    {
        // Destroys every GameObject of an earlier scene and resets the clock to 0, so the spawn
        // times Track prints count from this scene's start.
        HostLoop.UnloadScene();

        this.timeKeeper = new GameObject( "TimeKeeper" ).AddComponent<scrTimeKeeper>();
        this.timeKeeper.timeLeft = 120.0f;
        this.voiceOver = new GameObject( "VoiceOver" ).AddComponent<scrVoiceOverManager>();
        this.flowControl = new GameObject( "FlowControl" ).AddComponent<scrFlowControl>();
        new GameObject( "MatchStats" ).AddComponent<scrMatchStats>();
        this.camOrbit = new GameObject( "Camera" ).AddComponent<scrCamOrbit>();
        this.queen = this.Place( "CurlyQueen", 0.0f, -20.0f ).AddComponent<scrQueenMove>();
        this.gate = this.Place( "Gate", -10.0f, 30.0f ).AddComponent<Interaction_Patrol>();
        this.gate.gameObject.AddComponent<SphereCollider>();

        // Pool entries are templates under an inactive root, out of play as prefabs are.
        this.templates = new GameObject( "Templates" );
        this.templates.SetActive( false );

        // The level wakes once its fields are filled, as it does when its scene loads.
        GameObject levelGo = new GameObject( levelType.Name );
        levelGo.SetActive( false );
        levelGo.AddComponent<scrGraphPath>();
        // On the inactive GameObject, AddComponent does not wake the level; its Awake waits for
        // SetActive(true) below. this.level is set before the fields are made because Make checks
        // the level's type.
        this.level = (scrLevelControlBase)levelGo.AddComponent( levelType );
        // String fields get "Runner"; other class-typed fields (arrays, GameObjects, components,
        // plain classes) get objects from Make; value-type fields keep their defaults unless a
        // setting changes them.
        foreach ( FieldInfo field in levelType.GetFields() )
        {
            if ( field.FieldType == typeof( string ) )
                field.SetValue( this.level, "Runner" );
            else if ( field.FieldType.IsClass )
                field.SetValue( this.level, this.Make( field.FieldType, field.Name, false ) );
        }
        // Settings go in while the level is still inactive, so its Awake already sees them.
        foreach ( string setting in settings )
            this.Set( setting );
        levelGo.SetActive( true );

        // With report false, whatever units and boats exist now are only marked known, so spawned
        // starts empty and later lists only what appears while frames run.
        this.Track( false );
    }

    //--------------------------------------------------------------------------
    //-- SCENE LAYOUT

    private object Make( Type type, string name, bool entry )
    {
        if ( type.IsArray )
        {
            Array array = Array.CreateInstance( type.GetElementType(), 2 );
            for ( int i = 0; i < array.Length; i++ )
                array.SetValue( this.Make( type.GetElementType(), name + i, true ), i );
            return array;
        }
        if ( type != typeof( GameObject ) )
            return typeof( Component ).IsAssignableFrom( type ) ? this.Place( name, 50.0f, 0.0f ).AddComponent( type ) : Activator.CreateInstance( type );
        if ( name == "goReturnZone" )
        {
            // What the level looks up under the zone: an item (the crown's stand) and an animation.
            this.returnZone = this.Place( name, 0.0f, 0.0f );
            this.Place( "CrownStand", 0.0f, 0.0f ).AddComponent<Interaction_Item>().transform.parent = this.returnZone.transform;
            this.Place( "ZoneAnimation", 0.0f, 0.0f ).AddComponent<Animation>().transform.parent = this.returnZone.transform;
            return this.returnZone;
        }
        if ( !entry )
            return this.Place( name, 50.0f, 0.0f );

        // An array entry: a unit, or a boat, kept out of play but for the boats that sail the level.
        GameObject unit = this.Place( name, 10.0f + 3.0f * this.placed++, 10.0f );
        // Whether an entry is a boat or a unit is decided only by the field name beginning with
        // "boats".
        bool boat = name.StartsWith( "boats" );
        if ( boat )
        {
            unit.AddComponent<MovementController_Boat>();
            unit.AddComponent<scrBoatWakeFake>();
        }
        else
        {
            unit.AddComponent<Interaction_Patrol>();
            unit.AddComponent<SphereCollider>();
            unit.AddComponent<scrCrumble3>();
        }
        // Units always go under the inactive templates root; boats go there only for
        // scrLevelControl_RiverSnake and otherwise stay in play at the scene root.
        if ( !boat || this.level is scrLevelControl_RiverSnake )
            unit.transform.parent = this.templates.transform;
        return unit;
    }

    private GameObject Place( string name, float x, float z )
    {
        GameObject go = new GameObject( name );
        go.transform.position = new Vector3( x, 0.0f, z );
        return go;
    }

    /// <summary>
    /// Applies one name=value setting to a public field of the level. Text with no '=' or more than
    /// one finds no field. The field must be of a primitive type such as int, float or bool. The
    /// value is read in the invariant culture, so 1.5 means one and a half whatever the machine's
    /// locale.
    /// </summary>
    private void Set( string setting )
    {
        string[] parts = setting.Split( '=' );
        FieldInfo field = parts.Length == 2 ? this.level.GetType().GetField( parts[0] ) : null;
        try
        {
            // A missing or non-primitive field is thrown as a FormatException, so it gets the same
            // message as a value that will not convert.
            if ( field == null || !( field.FieldType.IsPrimitive ) )
                throw new FormatException();
            field.SetValue( this.level, Convert.ChangeType( parts[1], field.FieldType, CultureInfo.InvariantCulture ) );
        }
        catch ( Exception e ) when ( e is FormatException || e is OverflowException )
        {
            Console.WriteLine( "bad setting, left out: " + setting + " (a public number or bool field of the level, as name=value)" );
        }
    }

    /// <summary>
    /// Finds the units (Interaction_Patrol) and boats (scrBoatWakeFake) now in the scene.
    /// </summary>
    private void Track( bool report )
    {
        IEnumerable<Component> units = Object.FindObjectsOfType<Interaction_Patrol>();
        foreach ( Component unit in units.Concat( Object.FindObjectsOfType<scrBoatWakeFake>() ) )
        {
            // known.Add runs first in this condition, so even with report false each unit is
            // remembered and is never reported later.
            if ( this.known.Add( unit ) && report )
            {
                this.spawned.Add( unit );
                // Time.time counts from the UnloadScene in the constructor.
                Console.WriteLine( "spawned " + unit.name + " at " + Time.time.ToString( "0.0" ) + " s" );
            }
        }
    }

    //--------------------------------------------------------------------------
    //-- COMMANDS

    public void Run( float seconds )
    {
        // The bound is recomputed on each pass, but seconds does not change. Subtracting 0.001
        // keeps a quotient that lands a hair above a whole number from costing an extra frame, so
        // run 0.25 gives ceil(2.499) = 3 frames and run 0 gives none.
        for ( int i = 0; i < Mathf.CeilToInt( seconds / frameLength - 0.001f ); i++ )
        {
            HostLoop.RunFrame( frameLength );
            // Tracking after every frame gives each new unit the time of the frame in which it
            // first appears.
            this.Track( true );
        }
    }

    /// <summary>
    /// Spawned entries still alive, oldest first. Entries that compare equal to null drop out, as
    /// do patrol units with health 0 or less, which Die sets at once while their GameObject lingers
    /// for 2 s; boats stay until Kill removes them.
    /// </summary>
    public List<Component> Live()
    {
        return this.spawned.Where( u => u != null && !( u is Interaction_Patrol unit && unit.health <= 0 ) ).ToList();
    }

    public void Kill()
    {
        // Kills the oldest live entry: a patrol unit goes through Die; a boat is removed from
        // spawned, reported through BoatDied and has its GameObject destroyed.
        Component unit = this.Live().FirstOrDefault();
        if ( unit == null )
            Console.WriteLine( "no unit alive to kill" );
        else if ( unit is Interaction_Patrol patrol )
            this.Die( patrol );
        else
        {
            Console.WriteLine( unit.name + " sinks" );
            this.spawned.Remove( unit );
            // spawned holds only patrol units and scrBoatWakeFake components, so this cast yields
            // the boat.
            this.level.BoatDied( unit as scrBoatWakeFake );
            Object.Destroy( unit.gameObject );
        }
    }

    public void FellGate()
    {
        // A gate at health 0 has already been through Die, so the level is not told twice.
        if ( this.gate.health <= 0 )
            Console.WriteLine( "the gate is down already" );
        else
            this.Die( this.gate );
    }

    public void Take()
    {
        // The oldest live patrol unit takes the crown, and boats are skipped; each call makes a
        // new Crown object and may pick a different unit from the last carrier.
        this.carrier = this.Live().OfType<Interaction_Patrol>().FirstOrDefault();
        if ( this.carrier == null )
        {
            Console.WriteLine( "no unit alive to take the crown" );
            return;
        }
        this.carrier.carriedItem = new GameObject( "Crown" ).AddComponent<Interaction_Item>();
        this.carrier.carriedItem.transform.parent = this.carrier.transform;
        Console.WriteLine( this.carrier.name + " takes the crown" );
        this.Changed( this.carrier );
    }

    public void Drop()
    {
        // Acts only on a carrier that is still alive and still holding the item.
        if ( this.carrier == null || this.carrier.health <= 0 || this.carrier.carriedItem == null )
        {
            Console.WriteLine( "no unit carries the crown" );
            return;
        }
        // The carrier is moved and the crown reparented under the return zone before Changed, so
        // UnitChanged sees the unit at the zone with no item.
        this.carrier.transform.position = this.returnZone.transform.position;
        this.carrier.carriedItem.transform.parent = this.returnZone.transform;
        this.carrier.carriedItem = null;
        Console.WriteLine( this.carrier.name + " drops the crown at the return zone" );
        this.Changed( this.carrier );
    }

    public void Show()
    {
        Console.WriteLine( "units alive: " + this.Live().Count );
        // Lists every public scrObjectiveArrow field of the level with its visible and tolerance
        // flags.
        foreach ( FieldInfo field in this.level.GetType().GetFields().Where( f => f.FieldType == typeof( scrObjectiveArrow ) ) )
        {
            scrObjectiveArrow arrow = (scrObjectiveArrow)field.GetValue( this.level );
            Console.WriteLine( field.Name + ": " + ( arrow.visible ? "shown" : "hidden" ) + ( arrow.tolerance ? ", zone on" : "" ) );
        }
        // timerRunning is false both when the keeper is disabled and when time has run out, so
        // "(paused)" also shows at 0.0.
        Console.WriteLine( "time left: " + this.timeKeeper.GetTimeLeft().ToString( "0.0" ) + " s" + ( this.timeKeeper.timerRunning ? "" : " (paused)" ) );
        Console.WriteLine( "voice lines: " + string.Join( ", ", this.voiceOver.queuedLines ) );
        Console.WriteLine( "result: " + ( this.flowControl.levelWon ? "won, score " + this.flowControl.score : "not won" ) );
    }

    //--

    private void Die( Interaction_Patrol unit )
    {
        Console.WriteLine( unit.name + " dies" );
        // Health drops to 0 before UnitDied, so the level and Live already see the unit as dead;
        // the GameObject itself goes 2 s later.
        unit.health = 0;
        this.level.UnitDied( unit );
        Object.Destroy( unit.gameObject, 2.0f );
    }

    /// <summary>
    /// A unit whose state changes tells the level, where the level listens.
    /// </summary>
    private void Changed( Interaction_Patrol unit )
    {
        // GetMethod finds only a public method. An exception inside UnitChanged comes out of
        // Invoke wrapped, and Program logs its inner exception.
        MethodInfo unitChanged = this.level.GetType().GetMethod( "UnitChanged" );
        if ( unitChanged == null )
            Console.WriteLine( "this level does not follow the crown" );
        else
            unitChanged.Invoke( this.level, new object[] { unit } );
    }
}
