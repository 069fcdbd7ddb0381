// Stand-in for Unity's UnityEngine.GameObject: a named, activatable holder of components with a
// Transform. Every live GameObject is in the scene, as in Unity.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();

        internal readonly List<Component> components = new List<Component>();

        public GameObject( string name )
        {
            this.name = name;
            all.Add( this );
            this.AddComponent<Transform>();
        }

        public Transform transform { get { return this.GetComponent<Transform>(); } }

        public bool activeSelf { get; private set; } = true;

        public bool activeInHierarchy
        {
            get { return this.activeSelf && ( this.transform.parent == null || this.transform.parent.gameObject.activeInHierarchy ); }
        }

        /// <summary>
        /// Only an exact name is matched, whereas Unity's Find also reads a name containing '/' as
        /// a path down the hierarchy.
        /// </summary>
        public static GameObject Find( string name )
        {
            return all.FirstOrDefault( go => go.name == name && go.activeInHierarchy );
        }

        public T AddComponent<T>() where T : Component
        {
            return this.AddComponent( typeof( T ) ) as T;
        }

        /// <summary>
        /// A MonoBehaviour added to an active GameObject is woken at once; on an inactive one, when it
        /// becomes active.
        /// </summary>
        public Component AddComponent( Type type )
        {
            Component component = (Component)Activator.CreateInstance( type, true );
            component.gameObject = this;
            this.components.Add( component );
            if ( component is MonoBehaviour behaviour && this.activeInHierarchy )
                behaviour.Wake();
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            return this.components.OfType<T>().FirstOrDefault();
        }

        public Component GetComponent( Type type )
        {
            return this.components.FirstOrDefault( c => type.IsInstanceOfType( c ) );
        }

        /// <summary>
        /// Searches inactive children too, unlike Unity, which by default skips components on
        /// inactive GameObjects.
        /// </summary>
        public T GetComponentInChildren<T>() where T : Component
        {
            T found = this.GetComponent<T>();
            foreach ( Transform child in this.transform.children )
            {
                if ( found != null )
                    break;
                found = child.gameObject.GetComponentInChildren<T>();
            }
            return found;
        }

        public T GetComponentInParent<T>() where T : Component
        {
            T found = this.GetComponent<T>();
            Transform parent = this.transform.parent;
            return found != null || parent == null ? found : parent.gameObject.GetComponentInParent<T>();
        }

        public void SetActive( bool value )
        {
            this.activeSelf = value;
            this.WakeAll();
        }

        //--

        internal void WakeAll()
        {
            if ( !this.activeInHierarchy )
                return;
            foreach ( MonoBehaviour behaviour in this.components.OfType<MonoBehaviour>().ToList() )
                behaviour.Wake();
            foreach ( Transform child in this.transform.children.ToList() )
                child.gameObject.WakeAll();
        }

        internal GameObject Clone( Transform parent, Vector3 localPosition )
        {
            GameObject copy = new GameObject( this.name );
            copy.components.Clear();
            copy.activeSelf = this.activeSelf;
            foreach ( Component component in this.components )
                copy.components.Add( component.CopyTo( copy ) );
            copy.transform.SetParent( parent );
            copy.transform.localPosition = localPosition;
            foreach ( Transform child in this.transform.children )
                child.gameObject.Clone( copy.transform, child.localPosition );
            return copy;
        }

        internal override void DestroyNow()
        {
            base.DestroyNow();
            foreach ( Transform child in this.transform.children.ToList() )
                child.gameObject.DestroyNow();
            this.transform.SetParent( null );
            foreach ( Component component in this.components )
                component.destroyed = true;
            all.Remove( this );
        }
    }
}
