using UnityEngine;

namespace Extensions.UnityEngine
{
	public static class VectorExtensions
	{
		/// <summary>
		/// The angle of the vector in radians, from -PI to PI.
		/// </summary>
		public static float Atan2( this Vector2 vector2 )
		{
			// Mathf.Atan2 takes y first. Example: (0, 1) gives PI/2 and (-1, 0) gives PI.
			return Mathf.Atan2( vector2.y, vector2.x );
		}

		/// <summary>
		/// Clamps each element of the vector to the range min to max. This function does not interpolate vectors, it works on the individual vector elements.
		/// </summary>
		public static Vector2 ClampComponents( this Vector2 vector2, float min, float max )
		{
			// When min is not below max, the two bounds swap roles, so argument order does not
			// matter. Example: (5, -2) with min 3 and max 0 gives (3, 0). Equal bounds set every
			// component to that value.
			if( min < max )
				return new Vector2(
					vector2.x < min ? min : vector2.x > max ? max : vector2.x,
					vector2.y < min ? min : vector2.y > max ? max : vector2.y );
			else
				return new Vector2(
					vector2.x < max ? max : vector2.x > min ? min : vector2.x,
					vector2.y < max ? max : vector2.y > min ? min : vector2.y );
		}

		/// <summary>
		/// Clamps each element of the vector to the range min to max. This function does not interpolate vectors, it works on the individual vector elements.
		/// </summary>
		public static Vector3 ClampComponents( this Vector3 vector3, float min, float max )
		{
			// Same bound swapping as the Vector2 overload; each of x, y and z is clamped on its
			// own.
			if( min < max )
				return new Vector3(
					vector3.x < min ? min : vector3.x > max ? max : vector3.x,
					vector3.y < min ? min : vector3.y > max ? max : vector3.y,
					vector3.z < min ? min : vector3.z > max ? max : vector3.z );
			else
				return new Vector3(
					vector3.x < max ? max : vector3.x > min ? min : vector3.x,
					vector3.y < max ? max : vector3.y > min ? min : vector3.y,
					vector3.z < max ? max : vector3.z > min ? min : vector3.z );
		}

		/// <summary>
		/// Returns a copy of the vector with its magnitude clamped to maxMagnitude.
		/// </summary>
		public static Vector2 ClampMagnitude( this Vector2 vector2, float maxMagnitude )
		{
			return Vector2.ClampMagnitude( vector2, maxMagnitude );
		}

		/// <summary>
		/// Returns a copy of the vector with its magnitude clamped to maxMagnitude.
		/// </summary>
		public static Vector3 ClampMagnitude( this Vector3 vector3, float maxMagnitude )
		{
			return Vector3.ClampMagnitude( vector3, maxMagnitude );
		}

		/// <summary>
		/// XY values of the Vector3.
		/// </summary>
		public static Vector2 XY( this Vector3 vector3 )
		{
			return new Vector2( vector3.x, vector3.y );
		}

		/// <summary>
		/// XZ values of the Vector3.
		/// </summary>
		public static Vector2 XZ( this Vector3 vector3 )
		{
			return new Vector2( vector3.x, vector3.z );
		}

		/// <summary>
		/// YZ values of the Vector3.
		/// </summary>
		public static Vector2 YZ( this Vector3 vector3 )
		{
			return new Vector2( vector3.y, vector3.z );
		}

		/// <summary>
		/// Rotates the vector by angle in degrees counterclockwise.
		/// </summary>
		public static Vector2 Rotate( this Vector2 vector, float angle )
		{
			const float DegToRad = Mathf.PI / 180f;
			// Standard 2D rotation matrix. Example: (1, 0) rotated by 90 gives about (0, 1), with
			// float error in the zero component.
			float angleInRadians = DegToRad * angle;
			float cosineOfAngle = Mathf.Cos( angleInRadians );
			float sineOfAngle   = Mathf.Sin( angleInRadians );

			float x = vector.x * cosineOfAngle - vector.y * sineOfAngle;
			float y = vector.x * sineOfAngle   + vector.y * cosineOfAngle;

			return new Vector2( x, y );
		}

		/// <summary>
		/// Rotates the vector around an axis by angle in degrees counterclockwise.
		/// </summary>
		public static Vector2 RotateAround( this Vector2 vector, float angleInDeg, Vector2 axisPosition )
		{
			// Shifts the vector so the axis is at the origin, rotates it, then shifts it back.
			return ( vector - axisPosition ).Rotate( angleInDeg ) + axisPosition;
		}

		/// <summary>
		/// Returns a "right" vector of a given vector.
		/// </summary>
		public static Vector2 Rotate90CW( this Vector2 vector )
		{
			// Example: (1, 0) becomes (0, -1).
			return new Vector2( vector.y, -vector.x );
		}

		/// <summary>
		/// Returns a "left" vector of a given vector.
		/// </summary>
		public static Vector2 Rotate90CCW( this Vector2 vector )
		{
			// Example: (1, 0) becomes (0, 1).
			return new Vector2( -vector.y, vector.x );
		}

		/// <summary>
		/// Returns a "left" vector of a given vector.
		/// </summary>
		public static Vector2 Perpendicular( this Vector2 vector )
		{
			return vector.Rotate90CCW();
		}

		/// <summary>
		/// Projects a vector onto another vector.
		/// </summary>
		public static Vector2 ProjectTo( this Vector2 vector, Vector2 baseVector )
		{
			// Unity returns a zero vector when normalizing a near-zero vector, so a zero
			// baseVector gives a zero projection. Example: (3, 4) onto (2, 0) gives (3, 0).
			Vector2 normalized = baseVector.normalized;
			float dot = Vector2.Dot( vector, normalized );
			return normalized * dot;
		}

		/// <summary>
		/// Projects a vector onto another vector.
		/// </summary>
		public static Vector3 ProjectTo( this Vector3 vector, Vector3 baseVector )
		{
			Vector3 normalized = baseVector.normalized;
			float dot = Vector3.Dot( vector, normalized );
			return normalized * dot;
		}

		/// <summary>
		/// Projects a vector onto another vector.
		/// </summary>
		public static Vector4 ProjectTo( this Vector4 vector, Vector4 baseVector )
		{
			Vector4 normalized = baseVector.normalized;
			float dot = Vector4.Dot( vector, normalized );
			return normalized * dot;
		}

		/// <summary>
		/// Rejects a vector from another vector.
		/// </summary>
		public static Vector2 RejectTo( this Vector2 vector, Vector2 baseVector )
		{
			// The part of the vector perpendicular to baseVector. Example: (3, 4) against (2, 0)
			// gives (0, 4).
			return vector - vector.ProjectTo( baseVector );
		}

		/// <summary>
		/// Rejects a vector from another vector.
		/// </summary>
		public static Vector3 RejectTo( this Vector3 vector, Vector3 baseVector )
		{
			return vector - vector.ProjectTo( baseVector );
		}

		/// <summary>
		/// Rejects a vector from another vector.
		/// </summary>
		public static Vector4 RejectTo( this Vector4 vector, Vector4 baseVector )
		{
			return vector - vector.ProjectTo( baseVector );
		}
	}
}
