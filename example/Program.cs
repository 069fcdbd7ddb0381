/*
 * Reads the level's class name from the first argument. If it names no subclass of
 * scrLevelControlBase in the game's assembly, it prints the level names in order and exits with 2.
 * The remaining arguments go to LevelScene as name=value settings. Each non-blank input line is
 * then echoed and dispatched by Run, and an exception is logged without ending the loop; the end
 * of input returns 0.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// Starts the named level as the game's level manager does and plays it from typed commands, one a
/// line, until input ends.
/// </summary>
public static class Program
{
    public static int Main( string[] args )
    {
        // GetType needs the name as the type is declared in that assembly, namespace included; an
        // unknown name gives null.
        Type levelType = args.Length == 0 ? null : typeof( scrLevelControlBase ).Assembly.GetType( args[0] );
        if ( levelType == null || !levelType.IsSubclassOf( typeof( scrLevelControlBase ) ) )
        {
            Type[] levels = typeof( scrLevelControlBase ).Assembly.GetTypes().Where( t => t.IsSubclassOf( typeof( scrLevelControlBase ) ) ).ToArray();
            Console.WriteLine( "unknown level: " + ( args.Length == 0 ? "(none)" : args[0] ) + "; the levels are " + string.Join( ", ", levels.Select( t => t.Name ).OrderBy( n => n ) ) );
            return 2;
        }

        LevelScene scene = new LevelScene( levelType, args.Skip( 1 ).ToArray() );
        string line;
        while ( ( line = Console.ReadLine() ) != null )
        {
            // Runs of spaces count as one, and a blank line is skipped without being echoed.
            string[] words = line.Split( ' ', StringSplitOptions.RemoveEmptyEntries );
            if ( words.Length == 0 )
                continue;
            Console.WriteLine( "> " + string.Join( " ", words ) );
            try
            {
                Run( scene, words );
            }
            catch ( Exception e )
            {
                // Reflection wraps an exception thrown inside an invoked method, so the inner
                // exception is logged when there is one.
                Debug.LogException( e.InnerException ?? e );
            }
        }
        return 0;
    }

    private static void Run( LevelScene scene, string[] words )
    {
        float seconds;
        // Only the first word is read, except for run; extra words after the other commands are
        // ignored.
        switch ( words[0] )
        {
            case "start": scene.level.StartControl(); break;
            case "async": scene.level.StartAsyncControl(); break;
            case "run":
                // run needs exactly one non-negative number in invariant form, such as 2.5.
                if ( words.Length == 2 && float.TryParse( words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds ) && seconds >= 0.0f )
                    scene.Run( seconds );
                else
                    Console.WriteLine( "run takes a number of seconds, as in: run 2.5" );
                break;
            case "kill": scene.Kill(); break;
            case "gate": scene.FellGate(); break;
            case "take": scene.Take(); break;
            case "drop": scene.Drop(); break;
            case "end": scene.level.EndControl(); break;
            case "show": scene.Show(); break;
            default:
                Console.WriteLine( "unknown command: " + words[0] + " (commands: start, async, run SECONDS, kill, gate, take, drop, end, show)" );
                break;
        }
    }
}
