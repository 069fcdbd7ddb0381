// Stand-in for Unity's UnityEngine.Transform: position, facing and parent. A child keeps its offset
// from its parent; rotation is the facing alone.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Unlike Unity, the parent's rotation and scale play no part here: world position is the
    /// parent's world position plus localPosition, and moving the parent carries each child by the
    /// same offset.
    /// </summary>
    public sealed class Transform : Component
    {
        internal List<Transform> children = new List<Transform>();

        internal Vector3 localPosition;

        private Transform parentTransform;

        private Vector3 facing = Vector3.forward;

        public Vector3 position
        {
            get { return this.parent == null ? this.localPosition : this.parent.position + this.localPosition; }
            set { this.localPosition = this.parent == null ? value : value - this.parent.position; }
        }

        public Vector3 forward
        {
            get { return this.facing; }
            set { this.facing = value.normalized; }
        }

        /// <summary>
        /// Setting the parent keeps the world position, as in Unity.
        /// </summary>
        public Transform parent
        {
            get { return this.parentTransform; }
            set
            {
                Vector3 worldPosition = this.position;
                this.SetParent( value );
                this.position = worldPosition;
            }
        }

        internal void SetParent( Transform value )
        {
            if ( this.parentTransform != null )
                this.parentTransform.children.Remove( this );
            this.parentTransform = value;
            if ( value != null )
                value.children.Add( this );
        }

        internal override Component CopyTo( GameObject owner )
        {
            Transform copy = (Transform)base.CopyTo( owner );
            copy.children = new List<Transform>();
            copy.parentTransform = null;
            return copy;
        }
    }
}
