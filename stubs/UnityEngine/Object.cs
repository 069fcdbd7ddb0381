// Stand-in for Unity's UnityEngine.Object: Unity itself cannot run here. A destroyed object
// compares equal to null, Instantiate clones a GameObject with its components and children, and
// Destroy takes effect at the end of the frame (HostLoop).
using System.Linq;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; } = "";

        internal bool destroyed;

        public static bool operator ==( Object a, Object b )
        {
            if ( ReferenceEquals( a, b ) )
                return true;
            if ( ReferenceEquals( a, null ) )
                return b.destroyed;
            if ( ReferenceEquals( b, null ) )
                return a.destroyed;
            return false;
        }

        public static bool operator !=( Object a, Object b )
        {
            return !( a == b );
        }

        public static implicit operator bool( Object obj )
        {
            return obj != null;
        }

        public override bool Equals( object other )
        {
            return ReferenceEquals( this, other );
        }

        public override int GetHashCode()
        {
            return RuntimeHelpers.GetHashCode( this );
        }

        /// <summary>
        /// Clones a GameObject, or the GameObject of a component, at the original's world position.
        /// </summary>
        public static T Instantiate<T>( T original ) where T : Object
        {
            return Instantiate( original, null );
        }

        /// <summary>
        /// With a parent, the clone keeps the original's position relative to its own parent.
        /// </summary>
        public static T Instantiate<T>( T original, Transform parent ) where T : Object
        {
            GameObject source = original as GameObject ?? ( original as Component ).gameObject;
            GameObject clone = source.Clone( parent, parent == null ? source.transform.position : source.transform.localPosition );
            clone.name = source.name + "(Clone)";
            clone.WakeAll();

            return original is GameObject ? clone as T : clone.GetComponent( original.GetType() ) as T;
        }

        /// <summary>
        /// As in Unity, destroying null does nothing.
        /// </summary>
        public static void Destroy( Object obj, float t = 0.0f )
        {
            if ( !ReferenceEquals( obj, null ) )
                HostLoop.pendingDestroys.Add( ( obj, Time.time + t ) );
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return FindObjectsOfType<T>().FirstOrDefault();
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return GameObject.all.Where( go => go.activeInHierarchy ).SelectMany( go => go.components ).OfType<T>().ToArray();
        }

        internal virtual void DestroyNow()
        {
            this.destroyed = true;
        }
    }
}
