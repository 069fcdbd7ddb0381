// The Unity stand-in's one addition: the host's frame loop, which Unity runs by itself. One call
// runs one frame: Start, then Update, of every live behaviour; then coroutines that are due; then
// the destroys that are due. An exception in one behaviour is logged and the frame goes on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class HostLoop
    {
        internal static readonly List<(Object target, float due)> pendingDestroys = new List<(Object, float)>();

        private static readonly List<(MonoBehaviour owner, IEnumerator body, float resumeAt, int frame)> routines = new List<(MonoBehaviour, IEnumerator, float, int)>();

        public static void RunFrame( float seconds )
        {
            Time.deltaTime = seconds;
            Time.time += seconds;
            Time.frameCount++;

            List<MonoBehaviour> behaviours = Object.FindObjectsOfType<MonoBehaviour>().ToList();
            foreach ( MonoBehaviour behaviour in behaviours.Where( b => !b.started ) )
            {
                if ( IsLive( behaviour ) )
                {
                    behaviour.started = true;
                    behaviour.Call( "Start" );
                }
            }
            foreach ( MonoBehaviour behaviour in behaviours.Where( b => b.started && IsLive( b ) ) )
                behaviour.Call( "Update" );

            foreach ( var routine in routines.ToList() )
            {
                if ( routine.frame < Time.frameCount && Time.time >= routine.resumeAt )
                {
                    routines.Remove( routine );
                    Step( routine.owner, routine.body );
                }
            }

            foreach ( var pending in pendingDestroys.ToList() )
            {
                if ( pending.due <= Time.time )
                {
                    pendingDestroys.Remove( pending );
                    if ( !pending.target.destroyed )
                        pending.target.DestroyNow();
                }
            }
        }

        /// <summary>
        /// Destroys every object at once and starts the clock again, as loading a new scene does.
        /// </summary>
        public static void UnloadScene()
        {
            foreach ( GameObject go in GameObject.all.ToList() )
                go.DestroyNow();
            routines.Clear();
            pendingDestroys.Clear();
            Time.time = 0.0f;
            Time.deltaTime = 0.0f;
            Time.frameCount = 0;
        }

        //--

        private static bool IsLive( MonoBehaviour behaviour )
        {
            return !behaviour.destroyed && behaviour.enabled && behaviour.gameObject.activeInHierarchy;
        }

        /// <summary>
        /// Runs a coroutine to its next yield; it ends with its behaviour or its GameObject's activity.
        /// </summary>
        internal static void Step( MonoBehaviour owner, IEnumerator body )
        {
            if ( owner == null || !owner.gameObject.activeInHierarchy )
                return;
            try
            {
                if ( !body.MoveNext() )
                    return;
            }
            catch ( Exception e )
            {
                Debug.LogException( e );
                return;
            }
            WaitForSeconds wait = body.Current as WaitForSeconds;
            routines.Add( ( owner, body, Time.time + ( wait == null ? 0.0f : wait.seconds ), Time.frameCount ) );
        }
    }
}
