// Stand-in for Unity's UnityEngine.Vector3 and Ray.
using System;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3( float x, float y, float z )
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero { get { return new Vector3( 0.0f, 0.0f, 0.0f ); } }

        public static Vector3 forward { get { return new Vector3( 0.0f, 0.0f, 1.0f ); } }

        /// <summary>
        /// Unlike Unity, whose normalized gives zero for any magnitude up to 1e-5, the normalized
        /// below gives zero only for a magnitude of exactly zero and divides anything larger.
        /// </summary>
        public float magnitude { get { return (float)Math.Sqrt( Dot( this, this ) ); } }

        /// <summary>
        /// A zero vector stays zero.
        /// </summary>
        public Vector3 normalized { get { return this.magnitude > 0.0f ? this * ( 1.0f / this.magnitude ) : zero; } }

        public static float Dot( Vector3 a, Vector3 b )
        {
            return a.x * b.x + a.y * b.y + a.z * b.z;
        }

        public static Vector3 operator +( Vector3 a, Vector3 b )
        {
            return new Vector3( a.x + b.x, a.y + b.y, a.z + b.z );
        }

        public static Vector3 operator -( Vector3 a, Vector3 b )
        {
            return new Vector3( a.x - b.x, a.y - b.y, a.z - b.z );
        }

        public static Vector3 operator -( Vector3 a )
        {
            return new Vector3( -a.x, -a.y, -a.z );
        }

        public static Vector3 operator *( Vector3 a, float d )
        {
            return new Vector3( a.x * d, a.y * d, a.z * d );
        }
    }

    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;

        public Ray( Vector3 origin, Vector3 direction )
        {
            this.origin = origin;
            this.direction = direction.normalized;
        }
    }
}
