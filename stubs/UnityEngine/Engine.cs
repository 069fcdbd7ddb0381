// Stand-ins for the small parts of Unity that the game calls: Time, Mathf, Random, WaitForSeconds,
// Animation, HeaderAttribute and Debug. Debug writes to the console.
using System;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }

        public static float time { get; internal set; }

        public static int frameCount { get; internal set; }
    }

    public static class Mathf
    {
        public static int Max( int a, int b )
        {
            return Math.Max( a, b );
        }

        public static float Max( float a, float b )
        {
            return Math.Max( a, b );
        }

        public static int CeilToInt( float f )
        {
            return (int)Math.Ceiling( f );
        }
    }

    public static class Random
    {
        private static readonly System.Random generator = new System.Random();

        /// <summary>
        /// An int from min up to, but not including, max.
        /// </summary>
        public static int Range( int min, int max )
        {
            return max > min ? generator.Next( min, max ) : min;
        }
    }

    /// <summary>
    /// Yielded by a coroutine, it resumes the coroutine once that many seconds of game time pass.
    /// </summary>
    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds( float seconds )
        {
            this.seconds = seconds;
        }
    }

    public class Animation : Behaviour
    {
        public bool isPlaying { get; set; }
    }

    [AttributeUsage( AttributeTargets.Field, AllowMultiple = true )]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute( string header )
        {
        }
    }

    public static class Debug
    {
        public static void Log( object message )
        {
            Console.WriteLine( message );
        }

        public static void LogException( Exception exception )
        {
            Console.WriteLine( exception.GetType().Name + ": " + exception.Message );
        }
    }
}
