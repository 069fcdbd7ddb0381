// Stand-in for Unity's UnityEngine.Component and Behaviour: a part of a GameObject.
namespace UnityEngine
{
    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform { get { return this.gameObject.transform; } }

        public override string name
        {
            get { return this.gameObject.name; }
            set { this.gameObject.name = value; }
        }

        /// <summary>
        /// T must be a Component here, whereas Unity's GetComponent&lt;T&gt; also takes interface
        /// types.
        /// </summary>
        public T GetComponent<T>() where T : Component
        {
            return this.gameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>() where T : Component
        {
            return this.gameObject.GetComponentInChildren<T>();
        }

        public T GetComponentInParent<T>() where T : Component
        {
            return this.gameObject.GetComponentInParent<T>();
        }

        internal virtual Component CopyTo( GameObject owner )
        {
            Component copy = (Component)this.MemberwiseClone();
            copy.gameObject = owner;
            return copy;
        }

        internal override void DestroyNow()
        {
            base.DestroyNow();
            this.gameObject.components.Remove( this );
        }
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }
}
