/*
 * Reflection helpers for Unity UI controls. The static constructor looks up, once per type, a
 * non-public two-parameter instance method named Set on Scrollbar, Slider and Toggle. Each
 * SetSilent overload invokes the matching method with the new value and false as the second
 * argument. OffsetHorizontal scrolls ScrollRect content sideways within bounds.
 */
using System;
using System.Reflection;

using UnityEngine;
using UnityEngine.UI;

namespace Extensions.UnityEngine
{
	public static class UIExtensions
	{
		private static readonly MethodInfo scrollbarSetMethod;
		private static readonly MethodInfo sliderSetMethod;
		private static readonly MethodInfo toggleSetMethod;

		static UIExtensions()
		{
			scrollbarSetMethod = FindSetMethod( typeof( Scrollbar ) );
			sliderSetMethod    = FindSetMethod( typeof( Slider    ) );
			toggleSetMethod    = FindSetMethod( typeof( Toggle    ) );
		}

		public static void OffsetHorizontal( this ScrollRect scrollRect, float offset )
		{
			var contentWidth      = scrollRect.content.sizeDelta.x;
			var scrollRectWidth   = scrollRect.GetComponent<RectTransform>().rect.width;
			// Keeps x between -(overflow) and 0. For example, with content 1500 wide in a 500-wide
			// view the range is -1000..0, so from 0 an offset of 200 moves content to -200. When
			// the content is narrower than the view, the range collapses to 0.
			var clampedPosition   = Mathf.Clamp( scrollRect.content.anchoredPosition.x - offset, -Mathf.Clamp( contentWidth - scrollRectWidth, 0, 1000000 ), 0 );
			scrollRect.content.anchoredPosition = new Vector2( clampedPosition, scrollRect.content.anchoredPosition.y );
		}

		public static void SetSilent( this Scrollbar scrollbar, float value )
		{
			scrollbarSetMethod.Invoke( scrollbar, new object[] { value, false } );
		}

		public static void SetSilent( this Slider slider, float value )
		{
			sliderSetMethod.Invoke( slider, new object[] { value, false } );
		}

		public static void SetSilent( this Toggle toggle, bool value )
		{
			toggleSetMethod.Invoke( toggle, new object[] { value, false } );
		}

		/// <summary>
		/// Returns the first match by name and parameter count, or null when none matches.
		/// </summary>
		private static MethodInfo FindSetMethod( Type objectType )
		{
			MethodInfo[] methods = objectType.GetMethods( BindingFlags.Instance | BindingFlags.NonPublic );
			for( int iMethod = 0; iMethod < methods.Length; ++iMethod )
			{
				if( methods[ iMethod ].Name == "Set" && methods[ iMethod ].GetParameters().Length == 2 )
				{
					return methods[ iMethod ];
				}
			}
			return null;
		}
	}
}
