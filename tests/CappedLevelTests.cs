/*
 * Drives six level controls through LevelScene with killCount=3 and maxEnemies=2, checking that
 * spawns stop at the cap and come from the named pools. The test also checks that ending control
 * halts spawning and that restarting brings only the unit still needed. The last kill must win
 * with a score twice the rounded-up time left and one queued "Win" line. A second test checks that
 * cannotWin blocks the win and the voice line, and that the async start spawns nothing.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>
/// The levels that spawn under maxEnemies and killCount and win once killCount are killed.
/// </summary>
public class CappedLevelTests
{
    [Theory]
    [InlineData( typeof( scrLevelControl_Async_GraveyardShift ), "runners0", "runners1", "runnersRoot" )]
    [InlineData( typeof( scrLevelControl_Endless_FrozenDead ), "runners0", "runners1", "runnersRoot" )]
    [InlineData( typeof( scrLevelControl_Samurai_FirstContact ), "runners", "runnersb", "runnersRoot" )]
    [InlineData( typeof( scrLevelControl_Multiplayer_KotH_01 ), "runnersLeft0", "runnersRight0", "runnersRightRoot" )]
    [InlineData( typeof( scrLevelControl_RavineHalfRiver ), "runners", "runners", null )]
    [InlineData( typeof( scrLevelControl_Samurai_CastleInTheSky ), "runners", "runners", null )]
    public void SpawnsUnderTheCapsAndWins( Type levelType, string firstPool, string secondPool, string secondRoot )
    {
        // Settings reach the level as name=value strings, the same form the console program takes.
        LevelScene scene = new LevelScene( levelType, "killCount=3", "maxEnemies=2" );
        scene.level.StartControl();
        scene.Run( 5.0f );
        Assert.Equal( 2, scene.Live().Count );
        Assert.StartsWith( firstPool, scene.spawned[0].name );
        Assert.StartsWith( secondPool, scene.spawned[1].name );
        // A null root means the second spawn has no parent; the ?. turns a missing parent into
        // null for the comparison.
        Assert.Equal( secondRoot, scene.spawned[1].transform.parent?.name );

        scene.Kill();
        scene.Kill();
        scene.level.EndControl();
        scene.Run( 3.0f );
        // spawned still holds the two killed units, so a count of 2 after three idle seconds shows
        // that EndControl stopped spawning.
        Assert.Equal( 2, scene.spawned.Count );

        scene.level.StartControl();
        scene.Run( 5.0f );
        // Only one more unit is expected after restarting, the third of killCount=3, although the
        // cap of two would allow two.
        Assert.Equal( 3, scene.spawned.Count );
        scene.Kill();
        Assert.True( scene.flowControl.levelWon );
        // For example, 41.2 seconds left rounds up to 42 and is expected to give a score of 84.
        Assert.Equal( 2 * Mathf.CeilToInt( scene.timeKeeper.GetTimeLeft() ), scene.flowControl.score );
        Assert.Equal( new[] { "Win" }, scene.voiceOver.queuedLines );
    }

    [Fact]
    public void CannotWinAndAsyncStartLeaveOutTheirParts()
    {
        LevelScene scene = new LevelScene( typeof( scrLevelControl_Async_GraveyardShift ), "killCount=1", "maxEnemies=2", "cannotWin=true" );
        scene.level.StartControl();
        scene.Run( 1.5f );
        scene.Kill();
        Assert.False( scene.flowControl.levelWon );
        // With cannotWin=true, reaching killCount=1 sets no win and queues no voice line.
        Assert.Empty( scene.voiceOver.queuedLines );

        scene = new LevelScene( typeof( scrLevelControl_Async_GraveyardShift ), "killCount=3", "maxEnemies=2" );
        scene.level.StartAsyncControl();
        scene.Run( 5.0f );
        // StartAsyncControl, unlike StartControl, brings no spawn in five seconds.
        Assert.Empty( scene.spawned );
    }
}
