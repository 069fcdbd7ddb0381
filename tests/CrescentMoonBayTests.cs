/*
 * Walks scrLevelControl_CrescentMoonBay through its crown run: the boat is held until control
 * starts, the gate arrow comes first, and felling the gate shows the crown arrow and blocks the
 * "BossRush" period. Each crown delivery is a Take and a Drop with short runs in between. The
 * first delivery gives the "Win" line, a camera push and the queen. The level is won only after a
 * second delivery, within a set number of frames. The other tests check that cannotWin spawns
 * nothing, that losing the carrier shows no return arrow, and that only units at the return zone
 * count, at most once a frame.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The stand-in's scene and clock are shared, so tests run one at a time.
[assembly: CollectionBehavior( DisableTestParallelization = true )]

public class CrescentMoonBayTests
{
    /// <summary>
    /// Shared start for the tests below: control is started, 6.5 seconds run, the gate is felled,
    /// and 0.2 seconds let the level react.
    /// </summary>
    private static LevelScene StartedWithGateDown( params string[] settings )
    {
        LevelScene scene = new LevelScene( typeof( scrLevelControl_CrescentMoonBay ), settings );
        scene.level.StartControl();
        scene.Run( 6.5f );
        scene.FellGate();
        scene.Run( 0.2f );
        return scene;
    }

    /// <summary>
    /// Each half of a delivery is followed by 0.2 seconds of frames, so a delivery takes 0.4
    /// seconds in all.
    /// </summary>
    private static void Deliver( LevelScene scene )
    {
        scene.Take();
        scene.Run( 0.2f );
        scene.Drop();
        scene.Run( 0.2f );
    }

    [Fact]
    public void RunToTheWin()
    {
        LevelScene scene = new LevelScene( typeof( scrLevelControl_CrescentMoonBay ), "killCount=2" );
        scrLevelControl_CrescentMoonBay level = (scrLevelControl_CrescentMoonBay)scene.level;
        MovementController_Boat boat = level.boats[0].GetComponent<MovementController_Boat>();
        scene.Run( 0.2f );
        // Frames alone do not set the boat moving; it waits for StartControl.
        Assert.False( boat.doMove );

        level.StartControl();
        scene.Run( 10.0f );
        Assert.True( boat.doMove );
        Assert.Equal( 2, scene.Live().Count );
        Assert.True( level.arrGate.visible );

        scene.FellGate();
        scene.Run( 0.2f );
        Assert.True( level.arrCrown.visible );
        // Felling the gate shows the crown arrow and adds "BossRush" to the path's blocked
        // periods.
        Assert.Contains( "BossRush", level.GetComponent<scrGraphPath>().blockedPeriods );

        Deliver( scene );
        Assert.Equal( new[] { "Win" }, scene.voiceOver.queuedLines );
        scene.Run( 3.0f );
        // The drop was 0.2 seconds back inside Deliver, so no push at 3.2 seconds after the drop
        // and one push by 3.5 seconds place the push in that window.
        Assert.Equal( 0, scene.camOrbit.pushes );
        scene.Run( 0.3f );
        Assert.Equal( 1, scene.camOrbit.pushes );
        scene.Run( 0.8f );
        Assert.True( scene.queen.enable );
        // The first delivery brings the voice line and the queen but does not win the level.
        Assert.False( scene.flowControl.levelWon );

        scene.Run( 3.0f );
        Deliver( scene );
        int frames = 0;
        // Post-increment makes frames the count of runs done; if the win never comes the loop ends
        // with frames at 21 and the range check fails.
        while ( !scene.flowControl.levelWon && frames++ < 20 )
            scene.Run( LevelScene.frameLength );
        Assert.InRange( frames, 8, 10 );
        Assert.Equal( 2 * Mathf.CeilToInt( scene.timeKeeper.GetTimeLeft() ), scene.flowControl.score );
        scene.Run( 0.2f );
        // The boat stops once the level is won.
        Assert.False( boat.doMove );
    }

    [Fact]
    public void CannotWinSpawnsNothingAndNeverWins()
    {
        LevelScene scene = StartedWithGateDown( "killCount=2", "cannotWin=true" );
        Assert.Empty( scene.spawned );

        // Nothing spawns under cannotWin, so the test clones a crew unit and adds it to spawned,
        // letting a delivery still be made.
        scene.spawned.Add( Object.Instantiate( ( (scrLevelControl_CrescentMoonBay)scene.level ).crews[0].GetComponent<Interaction_Patrol>() ) );
        Deliver( scene );
        scene.Run( 2.0f );
        Assert.Empty( scene.voiceOver.queuedLines );
        Assert.False( scene.flowControl.levelWon );
    }

    [Fact]
    public void CarrierLostWhileCarryingBringsNoReturnArrow()
    {
        LevelScene scene = StartedWithGateDown( "killCount=2" );
        scrLevelControl_CrescentMoonBay level = (scrLevelControl_CrescentMoonBay)scene.level;

        scene.Take();
        scene.Kill();
        scene.Run( 0.2f );
        Assert.False( level.arrReturn.visible );
        Assert.True( level.arrCrown.visible );

        // Destroy only takes effect at the end of a frame, so one frame runs before the destroyed
        // unit is reported to UnitChanged.
        Interaction_Patrol destroyed = scene.Live().OfType<Interaction_Patrol>().First();
        Object.Destroy( destroyed.gameObject );
        scene.Run( LevelScene.frameLength );
        level.UnitChanged( destroyed );
        scene.Run( 0.2f );
        // A change reported for a destroyed unit must not bring back the return arrow.
        Assert.False( level.arrReturn.visible );

        scene.Run( 3.0f );
        Deliver( scene );
        // After the lost carrier, a later full delivery still wins.
        Assert.Equal( new[] { "Win" }, scene.voiceOver.queuedLines );
    }

    [Fact]
    public void OnlyUnitsAtTheReturnZoneDeliverAndOneDeliveryAFrame()
    {
        LevelScene scene = StartedWithGateDown( "killCount=2" );
        scrLevelControl_CrescentMoonBay level = (scrLevelControl_CrescentMoonBay)scene.level;

        // The crown is dropped away from the zone while a unit stands far out on its forward axis.
        scene.Take();
        scene.Run( 0.2f );
        scene.Live()[1].transform.position = new Vector3( 0.0f, 0.0f, 30.0f );
        // Clearing carriedItem by hand and reporting the change drops the crown without the Drop
        // helper, away from the zone.
        scene.carrier.carriedItem = null;
        level.UnitChanged( scene.carrier );
        scene.Run( 0.2f );
        Assert.Empty( scene.voiceOver.queuedLines );

        // Two empty-handed units stand at the zone in the frame of the first delivery.
        scene.Run( 3.5f );
        scene.Take();
        scene.Run( 0.2f );
        // The last unit that is not the carrier is moved onto the return zone just before the
        // drop.
        scene.Live().Last( u => u != scene.carrier ).transform.position = level.goReturnZone.transform.position;
        scene.Drop();
        scene.Run( 2.0f );
        Assert.Equal( new[] { "Win" }, scene.voiceOver.queuedLines );
        // One "Win" line and no win yet show that the units at the zone counted as a single
        // delivery.
        Assert.False( scene.flowControl.levelWon );
    }
}
