// Stand-in for Unity's UnityEngine.MonoBehaviour: Awake, Start and Update (private ones too) are
// called as Unity calls them, by HostLoop, and coroutines run on its frames.
using System;
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        public void StartCoroutine( IEnumerator routine )
        {
            HostLoop.Step( this, routine );
        }

        //--

        internal void Wake()
        {
            if ( this.awoken )
                return;
            this.awoken = true;
            this.Call( "Awake" );
        }

        /// <summary>
        /// Calls the most derived method of that name; an exception is logged and the caller goes on.
        /// </summary>
        internal void Call( string message )
        {
            for ( Type type = this.GetType(); type != typeof( MonoBehaviour ); type = type.BaseType )
            {
                MethodInfo method = type.GetMethod( message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null );
                if ( method == null )
                    continue;
                try
                {
                    method.Invoke( this, null );
                }
                catch ( TargetInvocationException e )
                {
                    Debug.LogException( e.InnerException );
                }
                return;
            }
        }

        internal override Component CopyTo( GameObject owner )
        {
            MonoBehaviour copy = (MonoBehaviour)base.CopyTo( owner );
            copy.awoken = false;
            copy.started = false;
            return copy;
        }
    }
}
