// Small replacement for DOTween's DOVirtual.DelayedCall (an outside package that no registry serves).
// The callback really runs once its delay has passed, on the Unity stand-in's frame loop, from a
// hidden behaviour as DOTween's own does.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public static class DOVirtual
    {
        private static DelayedCallRunner runner;

        public static void DelayedCall( float delay, TweenCallback callback )
        {
            if ( runner == null )
                runner = new GameObject( "[DOTween]" ).AddComponent<DelayedCallRunner>();
            runner.calls.Add( ( Time.time + delay, callback ) );
        }
    }

    internal class DelayedCallRunner : MonoBehaviour
    {
        internal readonly List<(float due, TweenCallback callback)> calls = new List<(float, TweenCallback)>();

        private void Update()
        {
            foreach ( var call in this.calls.Where( c => c.due <= Time.time ).ToList() )
            {
                this.calls.Remove( call );
                call.callback();
            }
        }
    }
}
