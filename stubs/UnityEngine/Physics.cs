// Stand-in for Unity's physics: Collider, SphereCollider, RaycastHit and Physics.SphereCastAll, with
// real geometry for sphere colliders.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
    }

    public static class Physics
    {
        /// <summary>
        /// Sweeps a sphere along the ray for up to maxDistance. As in Unity, a collider that the
        /// sphere overlaps at the start is hit too.
        /// </summary>
        public static RaycastHit[] SphereCastAll( Ray ray, float radius, float maxDistance )
        {
            List<RaycastHit> hits = new List<RaycastHit>();
            foreach ( SphereCollider sphere in Object.FindObjectsOfType<SphereCollider>() )
            {
                Vector3 centre = sphere.transform.position;
                float along = Mathf.Max( System.Math.Min( Vector3.Dot( centre - ray.origin, ray.direction ), maxDistance ), 0.0f );
                Vector3 closest = ray.origin + ray.direction * along;
                if ( ( centre - closest ).magnitude <= radius + sphere.radius )
                    hits.Add( new RaycastHit { collider = sphere } );
            }
            return hits.ToArray();
        }
    }
}
