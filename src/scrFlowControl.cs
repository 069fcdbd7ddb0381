using UnityEngine;

/// <summary>
/// The game's flow between levels. A win is recorded and logged, and the level's control ends.
/// </summary>
public class scrFlowControl : MonoBehaviour
{
    public static scrFlowControl instance;

    public bool levelWon = false;

    public int score = 0;

    //--------------------------------------------------------------------------
    //-- MONOBEHAVIOUR METHODS

    private void Awake()
    {
        instance = this;
    }

    //--------------------------------------------------------------------------
    //-- EXTERNAL METHODS

    public void LevelWin( int score, scrMatchStats stats, float played, string levelName, bool tStar, bool aStar )
    {
        this.levelWon = true;
        this.score = score;

        Debug.Log( "Level won: score " + score + " after " + played.ToString( "0.0" ) + " s played" );

        scrLevelControlBase level = FindObjectOfType<scrLevelControlBase>();
        if ( level != null )
            level.EndControl();
    }
}
