using UnityEngine;

namespace Extensions.ColorSpaces
{
	/// <summary>
	/// Color that is transparent.
	/// </summary>
	public struct TransparentColor
	{
		public override string ToString()
		{
			return "Transparent";
		}

		/// <summary>
		/// Returns the color as a hexadecimal string in the format "RRGGBB".
		/// </summary>
		/// <returns></returns>
		public string ToHtmlStringRGB()
		{
			// All channels are zero, so this is always "000000". The RGBA form is "00000000".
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
			// Every instance hashes like Vector4.zero.
			return ((Vector4)this).GetHashCode();
		}

		public Color ToColor()
		{
			return new Color(0f, 0f, 0f, 0f);
		}

		public static explicit operator Vector4(TransparentColor c)
		{
			return Vector4.zero;
		}

		public static implicit operator Color(TransparentColor c)
		{
			// Black with alpha 0, so drawing it leaves the background unchanged.
			return new Color(0f, 0f, 0f, 0f);
		}
	}
}
