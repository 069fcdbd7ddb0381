/*
 * Covers levels that do not win through capped spawning. Three levels spawn on a three-second
 * rhythm and never win on kills. HelmsKeep and Endless_DefenderOfTheCrown spawn nothing and count
 * guard deaths, and only HelmsKeep wins. RiverSnake launches its boats in order and wins once all
 * are sunk, unless cannotWin is set. Runners come one at a time until killCount, and ending
 * control at once stops the first runner.
 */
using System;
using UnityEngine;
using Xunit;

public class OtherLevelTests
{
    [Theory]
    [InlineData( typeof( scrLevelControl_Endless_CrescentMoonBay ), "crews", 2 )]
    [InlineData( typeof( scrLevelControl_ForKingAndCountry ), "spawn1", 3 )]
    [InlineData( typeof( scrLevelControl_HawksTalons ), "runners", 3 )]
    public void SpawnsEveryThreeSecondsAndCountsNoWin( Type levelType, string pool, int aliveAfterTenSeconds )
    {
        LevelScene scene = new LevelScene( levelType, "killCount=2" );
        scene.level.StartControl();
        scene.Run( 10.0f );
        Assert.Equal( aliveAfterTenSeconds, scene.Live().Count );
        Assert.StartsWith( pool, scene.spawned[0].name );

        scene.Kill();
        scene.Kill();
        scene.Run( 3.0f );
        // For example, 3 alive and two kills leave 1, and one spawn in the next three seconds
        // gives 2, the expected count of one less than before.
        Assert.Equal( aliveAfterTenSeconds - 1, scene.Live().Count );
        // Two kills meet killCount=2 but these levels still do not win.
        Assert.False( scene.flowControl.levelWon );

        scene.level.EndControl();
        scene.Run( 4.0f );
        // After EndControl, four seconds bring no new spawn.
        Assert.Equal( aliveAfterTenSeconds - 1, scene.Live().Count );
    }

    [Theory]
    [InlineData( typeof( scrLevelControl_HelmsKeep ), true )]
    [InlineData( typeof( scrLevelControl_Endless_DefenderOfTheCrown ), false )]
    public void SpawnsNothingAndCountsDeaths( Type levelType, bool wins )
    {
        LevelScene scene = new LevelScene( levelType, "killCount=2" );
        // The public guards field is read by reflection, since each level type declares it itself.
        Interaction_Patrol[] guards = (Interaction_Patrol[])levelType.GetField( "guards" ).GetValue( scene.level );
        scene.level.StartControl();
        scene.Run( 10.0f );
        Assert.Empty( scene.spawned );

        scene.level.UnitDied( guards[0] );
        Assert.False( scene.flowControl.levelWon );
        scene.level.UnitDied( guards[1] );
        // The first death never wins; the second wins only where wins is true.
        Assert.Equal( wins, scene.flowControl.levelWon );
    }

    [Fact]
    public void RiverSnakeLaunchesItsBoatsInOrderAndWinsWhenAllAreSunk()
    {
        LevelScene scene = new LevelScene( typeof( scrLevelControl_RiverSnake ) );
        scene.level.StartControl();
        scene.Run( 10.0f );
        // The clone names show boats0 launched before boats1; Instantiate adds the "(Clone)"
        // suffix.
        Assert.Equal( new[] { "boats0(Clone)", "boats1(Clone)" }, Array.ConvertAll( scene.spawned.ToArray(), b => b.name ) );

        scene.Kill();
        Assert.False( scene.flowControl.levelWon );
        scene.Kill();
        // Sinking one boat does not win; the second sinking does.
        Assert.True( scene.flowControl.levelWon );
    }

    [Fact]
    public void RiverSnakeCannotWin()
    {
        LevelScene scene = new LevelScene( typeof( scrLevelControl_RiverSnake ), "cannotWin=true" );
        scene.level.StartControl();
        scene.Run( 7.0f );
        scene.Kill();
        scene.Kill();
        // With cannotWin=true, sinking both boats gives no win.
        Assert.False( scene.flowControl.levelWon );
    }

    [Fact]
    public void RunnersComeOneAtATimeUntilKillCount()
    {
        LevelScene scene = new LevelScene( typeof( scrLevelControl_Runners ), "killCount=2" );
        scene.level.StartControl();
        scene.Run( 0.1f );
        Assert.Equal( "Runner", scene.Live()[0].name );

        scene.Kill();
        scene.Run( 3.0f );
        Assert.Single( scene.Live() );
        scene.Kill();
        scene.Run( 3.0f );
        Assert.Empty( scene.Live() );
        // Each kill is followed by at most one new runner, and none after the second, so spawned
        // ends at killCount.
        Assert.Equal( 2, scene.spawned.Count );

        scene = new LevelScene( typeof( scrLevelControl_Runners ), "killCount=2" );
        scene.level.StartControl();
        scene.level.EndControl();
        scene.Run( 0.1f );
        // EndControl called in the same frame as StartControl keeps the first runner from
        // appearing.
        Assert.Empty( scene.Live() );
    }
}
