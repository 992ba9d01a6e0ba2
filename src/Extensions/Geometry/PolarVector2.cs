using System;
using UnityEngine;

namespace Extensions.Geometry
{
    /// <summary>
    /// Struct which houses a 2d floating point polar vector.
    /// </summary>
    [Serializable]
    public struct PolarVector2
    {
        public float radius;
        /// <summary>
        /// In radians, kept in [-π, π) by the constructor. The radius is stored as given, including
        /// negative values.
        /// </summary>
        public float azimuth;

        public PolarVector2(float radius, float azimuth)
        {
            this.radius = radius;
            // C# % keeps the dividend's sign, hence the second add-and-mod. For example, 3π/2
            // becomes -π/2 and -3π/2 becomes π/2. An input of exactly π lands on -π, which points
            // the same way.
            this.azimuth = (((azimuth + Mathf.PI) % (2 * Mathf.PI)) + (2 * Mathf.PI)) % (2 * Mathf.PI) - Mathf.PI;
        }

        /// <summary>
        /// Convert cartesian to polar vector.
        /// </summary>
        /// <param name="a"></param>
        /// <returns> polar vector derived from provided cartesian </returns>
        public static PolarVector2 CartesianToPolar(Vector2 a)
        {
            // The radius is never negative. A zero vector gives azimuth 0.
            return new PolarVector2(a.magnitude, Mathf.Atan2(a.y, a.x));
        }

        /// <summary>
        /// Convert polar to cartesian vector.
        /// </summary>
        /// <param name="a"></param>
        /// <returns> cartesian vector derived from provided polar </returns>
        public static Vector2 PolarToCartesian(PolarVector2 a)
        {
            var x = a.radius * Mathf.Cos(a.azimuth);
            var y = a.radius * Mathf.Sin(a.azimuth);
            return new Vector2(x, y);
        }

        public static implicit operator Vector2(PolarVector2 a)
        {
            return PolarToCartesian(a);
        }

        /// <summary>
        /// A conversion round trip may differ slightly through float rounding.
        /// </summary>
        public static implicit operator PolarVector2(Vector2 a)
        {
            return CartesianToPolar(a);
        }

        public static readonly PolarVector2 Up = new PolarVector2(1f, Mathf.PI / 2f);
        public static readonly PolarVector2 Down = new PolarVector2(1f, -Mathf.PI / 2f);
        /// <summary>
        /// Stored azimuth becomes -π after wrapping.
        /// </summary>
        public static readonly PolarVector2 Left = new PolarVector2(1f, Mathf.PI);
        public static readonly PolarVector2 Right = new PolarVector2(1f, 0f);
        public static readonly PolarVector2 Zero = new PolarVector2(0f, 0f);

    }

}
