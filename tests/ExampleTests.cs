/*
 * Runs Program.Main as the console would, feeding standard input from a string and capturing
 * standard output. The tests check the exit code and the messages for the sample run and for bad
 * input.
 */
using System;
using System.IO;
using Xunit;

public class ExampleTests
{
    /// <summary>
    /// Console.Out is put back in the finally block, so an exception in Main does not leave later
    /// output going to the StringWriter.
    /// </summary>
    private static string Play( string input, out int exitCode, params string[] args )
    {
        StringWriter output = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetIn( new StringReader( input ) );
        Console.SetOut( output );
        try
        {
            exitCode = Program.Main( args );
        }
        finally
        {
            Console.SetOut( console );
        }
        return output.ToString();
    }

    [Fact]
    public void TheReadmeSampleWins()
    {
        // sample.txt is read from the test output folder, next to the test assembly.
        string sample = File.ReadAllText( Path.Combine( AppContext.BaseDirectory, "sample.txt" ) );
        int exitCode;
        string output = Play( sample, out exitCode, "scrLevelControl_CrescentMoonBay", "killCount=3" );
        Assert.Equal( 0, exitCode );
        // Only the prefix is checked, so the score figure itself is not pinned.
        Assert.Contains( "result: won, score ", output );
    }

    [Fact]
    public void UnknownLevelBadSettingAndUnknownCommandAreTold()
    {
        int exitCode;
        Assert.Contains( "unknown level: scrLevelControl_Nowhere", Play( "", out exitCode, "scrLevelControl_Nowhere" ) );
        // An unknown level gives exit code 2, with no input read.
        Assert.Equal( 2, exitCode );

        string output = Play( "fly\nkill\n", out exitCode, "scrLevelControl_RavineHalfRiver", "killCount=x" );
        Assert.Contains( "bad setting, left out: killCount=x", output );
        Assert.Contains( "unknown command: fly", output );
        Assert.Contains( "no unit alive to kill", output );
        // A bad setting, an unknown command and a kill with no unit alive are each reported, and
        // the run still ends with exit code 0.
        Assert.Equal( 0, exitCode );
    }
}
