using System;
using UnityEngine;

namespace Extensions.UnityEngine
{
    public static class RectExtensions
    {
        /// <summary>
        /// Divides a rect in parts with equals widths.
        /// </summary>
        /// <param name="rect">The rect that will be divided.</param>
        /// <param name="rectCount">Count of the rect peaces.</param>
        /// <returns>Result rects list.</returns>
        public static Rect[] DivideHorizontal(this Rect rect, int rectCount)
        {
            if (rectCount < 1)
            {
                throw new ArgumentException("Cannot divide a rect into zero or negative parts.", "rectCount");
            }

            Rect[] rects = new Rect[rectCount];

            for (int i = 0; i < rectCount; ++i)
            {
                float minOffset = i * (1f / rectCount);
                float maxOffset = (i + 1) * (1f / rectCount);
                rects[i] = rect.HorizontalRange(minOffset, maxOffset);
            }

            return rects;
        }

        /// <summary>
        /// Divides a rect in parts with equals heights.
        /// </summary>
        /// <param name="rect">The rect that will be divided.</param>
        /// <param name="rectCount">Count of the rect peaces.</param>
        /// <returns>Result rects list.</returns>
        public static Rect[] DivideVertical(this Rect rect, int rectCount)
        {
            if (rectCount < 1)
            {
                throw new ArgumentException("Cannot divide a rect into zero or negative parts.", "rectCount");
            }

            Rect[] rects = new Rect[rectCount];

            for (int i = 0; i < rectCount; ++i)
            {
                float minOffset = i * (1f / rectCount);
                float maxOffset = (i + 1f) * (1f / rectCount);
                rects[i] = rect.VerticalRange(minOffset, maxOffset);
            }

            return rects;
        }

        /// <summary>
        /// Moves a rect on specified value by X axis.
        /// </summary>
        public static Rect OffsetX(this Rect rect, float amount)
        {
            return new Rect(rect.x + amount, rect.y, rect.width, rect.height);
        }

        /// <summary>
        /// Moves a rect on specified value by Y axis.
        /// </summary>
        public static Rect OffsetY(this Rect rect, float amount)
        {
            return new Rect(rect.x, rect.y + amount, rect.width, rect.height);
        }

        /// <summary>
        /// Offset left border
        /// </summary>
        public static Rect OffsetLeft(this Rect rect, float amount)
        {
            return Rect.MinMaxRect(rect.xMin + amount, rect.yMin, rect.xMax, rect.yMax);
        }

        /// <summary>
        /// Offset right border
        /// </summary>
        public static Rect OffsetRight(this Rect rect, float amount)
        {
            return Rect.MinMaxRect(rect.xMin, rect.yMin, rect.xMax + amount, rect.yMax);
        }

        /// <summary>
        /// Offset top border
        /// </summary>
        public static Rect OffsetTop(this Rect rect, float amount)
        {
            return Rect.MinMaxRect(rect.xMin, rect.yMin + amount, rect.xMax, rect.yMax);
        }

        /// <summary>
        /// Offset bottom border
        /// </summary>
        public static Rect OffsetBottom(this Rect rect, float amount)
        {
            return Rect.MinMaxRect(rect.xMin, rect.yMin, rect.xMax, rect.yMax + amount);
        }

        /// <summary>
        /// Calculates new range on horizontal axis
        /// </summary>
        /// <param name="rect">The base rect which will calculate new rect.</param>
        /// <param name="leftBorderRange">Left border position based on original rect.</param>
        /// <param name="rightBorderRange">Right border position based on original rect.</param>
        /// <returns>New calculated rect.</returns>
        public static Rect HorizontalRange(this Rect rect, float leftBorderRange, float rightBorderRange)
        {
            if (leftBorderRange < rightBorderRange)
            {
                return Rect.MinMaxRect(rect.xMin + (rect.xMax - rect.xMin) * leftBorderRange, rect.yMin,
                    rect.xMin + (rect.xMax - rect.xMin) * rightBorderRange, rect.yMax);
            }

            return Rect.MinMaxRect(rect.xMin + (rect.xMax - rect.xMin) * rightBorderRange, rect.yMin,
                rect.xMin + (rect.xMax - rect.xMin) * leftBorderRange, rect.yMax);
        }

        /// <summary>
        /// Calculates new range on vertical axis
        /// </summary>
        /// <param name="rect">The base rect which will calculate new rect.</param>
        /// <param name="lowerBorderRange">Lower border position based on original rect.</param>
        /// <param name="upperBorderRange">Upper border position based on original rect.</param>
        /// <returns>New calculated rect.</returns>
        public static Rect VerticalRange(this Rect rect, float lowerBorderRange, float upperBorderRange)
        {
            if (lowerBorderRange < upperBorderRange)
            {
                return Rect.MinMaxRect(rect.xMin, rect.yMin + (rect.yMax - rect.yMin) * lowerBorderRange, rect.xMax,
                    rect.yMin + (rect.yMax - rect.yMin) * upperBorderRange);
            }

            return Rect.MinMaxRect(rect.xMin, rect.yMin + (rect.yMax - rect.yMin) * upperBorderRange, rect.xMax,
                rect.yMin + (rect.yMax - rect.yMin) * lowerBorderRange);
        }

        /// <summary>
        /// Scales a rect by some factor.
        /// </summary>
        public static Rect Scale(this Rect rect, float uniformScale)
        {
            return new Rect(rect.x, rect.y, rect.width * uniformScale, rect.height * uniformScale);
        }

        /// <summary>
        /// Scales the rect width by some factor
        /// </summary>
        public static Rect ScaleWidth(this Rect rect, float factor)
        {
            return new Rect(rect.x, rect.y, rect.width * factor, rect.height);
        }

        /// <summary>
        /// Scales the rect width by some factor
        /// </summary>
        public static Rect ScaleWidth(this Rect rect, float factor, bool invertPivot)
        {
            return new Rect(rect.x + (invertPivot ? rect.width * (1 - factor) : 0), rect.y, rect.width * factor, rect.height);
        }

        /// <summary>
        /// Scales the rect height by some factor
        /// </summary>
        public static Rect ScaleHeight(this Rect rect, float factor)
        {
            return new Rect(rect.x, rect.y, rect.width, rect.height * factor);
        }

        /// <summary>
        /// Scales the rect height by some factor
        /// </summary>
        public static Rect ScaleHeight(this Rect rect, float factor, bool invertPivot)
        {
            return new Rect(rect.x, rect.y + (invertPivot ? rect.height * (1 - factor) : 0), rect.width, rect.height * factor);
        }

        /// <summary>
        /// Returns a new rect with specified width. Useful for changing single parameter.
        /// </summary>
        public static Rect WithSetWidth(this Rect rect, float width)
        {
            return new Rect(rect.x, rect.y, width, rect.height);
        }

        /// <summary>
        /// Returns a new rect with specified width
        /// </summary>
        /// <param name="rect">The base rect</param>
        /// <param name="width">New value for the rect's width</param>
        /// <param name="invertPivot">If is true then pivot point will be TopRight, if false -- BottomLeft</param>
        public static Rect WithSetWidth(this Rect rect, float width, bool invertPivot)
        {
            return new Rect(rect.x + (invertPivot ? rect.width - width : 0), rect.y, width, rect.height);
        }

        /// <summary>
        /// Returns a new rect with specified height. Useful for changing single parameter.
        /// </summary>
        public static Rect WithSetHeight(this Rect rect, float height)
        {
            return new Rect(rect.x, rect.y, rect.width, height);
        }

        /// <summary>
        /// Returns a new rect with specified height
        /// </summary>
        /// <param name="rect">The base rect</param>
        /// <param name="height">New value for the rect's height</param>
        /// <param name="invertPivot">If is true then pivot point will be TopRight, if false -- BottomLeft</param>
        public static Rect WithSetHeight(this Rect rect, float height, bool invertPivot)
        {
            return new Rect(rect.x, rect.y + (invertPivot ? rect.height - height : 0), rect.width, height);
        }

        /// <summary>
        /// Moves every edge outward by amount, so width and height each grow by 2 * amount.
        /// </summary>
        public static Rect Expand(this Rect rect, float amount)
        {
            return Rect.MinMaxRect(rect.xMin - amount, rect.yMin - amount, rect.xMax + amount, rect.yMax + amount);
        }

        /// <summary>
        /// Shrinking by more than half the width or height crosses the edges over, and
        /// Rect.MinMaxRect then gives a negative size.
        /// </summary>
        public static Rect Shrink(this Rect rect, float amount)
        {
            return Rect.MinMaxRect(rect.xMin + amount, rect.yMin + amount, rect.xMax - amount, rect.yMax - amount);
        }
    }
}
