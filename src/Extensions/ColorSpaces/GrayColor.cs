using System;
using UnityEngine;

namespace Extensions.ColorSpaces
{
	/// <summary>
	/// Gray RGB color struct.
	/// </summary>
	public struct GrayColor
	{
		/// <summary>
		/// Used for all three RGB channels.
		/// </summary>
		public float v;
		public float a;

		/// <summary>
		/// Alpha defaults to 1, fully opaque.
		/// </summary>
		public GrayColor(float v)
		{
			this.v = v;
			this.a = 1f;
		}

		public GrayColor(float v, float a)
		{
			this.v = v;
			this.a = a;
		}

		public override string ToString()
		{
			// Three decimals each, e.g. "Gray(0.500, 1.000)".
			return String.Format("Gray({0:F3}, {1:F3})", this.v, this.a);
		}

		/// <summary>
		/// Returns the color as a hexadecimal string in the format "RRGGBB".
		/// </summary>
		/// <returns></returns>
		public string ToHtmlStringRGB()
		{
			return ColorUtility.ToHtmlStringRGB(this.ToColor());
		}

		/// <summary>
		/// Returns the color as a hexadecimal string in the format "RRGGBBAA".
		/// </summary>
		/// <returns></returns>
		public string ToHtmlStringRGBA()
		{
			return ColorUtility.ToHtmlStringRGBA(this.ToColor());
		}

		public override int GetHashCode()
		{
			// Hashes (v, v, v, a). Equal v and a give equal vectors, which keeps this consistent
			// with Equals.
			return ((Vector4)this).GetHashCode();
		}

		public override bool Equals(object other)
		{
			if (!(other is GrayColor))
			{
				return false;
			}
			GrayColor b = (GrayColor)other;
			// Exact float comparison; values that differ only by rounding are unequal.
			return this.v == b.v && this.a == b.a;
		}

		public Color ToColor()
		{
			return new Color(this.v, this.v, this.v, this.a);
		}

		public GrayColor WithValue(float v)
		{
			return new GrayColor(v, this.a);
		}

		public GrayColor WithAlpha(float a)
		{
			return new GrayColor(this.v, a);
		}

		public static explicit operator Vector4(GrayColor c)
		{
			return new Vector4(c.v, c.v, c.v, c.a);
		}

		/// <summary>
		/// Implicit, so a GrayColor can be passed wherever a Color is expected.
		/// </summary>
		public static implicit operator Color(GrayColor c)
		{
			return new Color(c.v, c.v, c.v, c.a);
		}

		public static bool operator ==(GrayColor a, GrayColor b)
		{
			return a.v == b.v && a.a == b.a;
		}

		public static bool operator !=(GrayColor a, GrayColor b)
		{
			return a.v != b.v || a.a != b.a;
		}
	}
}
