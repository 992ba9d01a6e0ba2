using UnityEngine;

/// <summary>
/// Functions for mathematically shaping motion remapping.
/// </summary>
public static class ShapingFunction
{
    /// <summary>
    /// Calculates the interpolated position of a Quadratic Bezier Curve that crosses both the bottom left and top right of two-dimensional Unity space.
    /// </summary>
    /// <param name="controlPointX">Defines the shape of half of the curve, which is symmetric so only half the data is needed. Values greater than half should be reflected along y=x. x should be between 0 and 1, exclusive.</param>
    /// <param name="controlPointY">Unitless height of curve at controlPointX. Value equals the height of control point. Should be between 0 and 1, inclusive.</param>
    /// <param name="x">x being converted to quadratic Bezier height.</param>
    /// <returns>Height of given x along modified quadratic Bezier curve. Bottom left point is (0, 0) and top right point is (1, 1).</returns>
    public static float QuadraticBezier(float controlPointX, float controlPointY, float x)
    {
        // Clamping keeps the control point inside the unit square. x itself is not clamped.
        controlPointX = Clamp01(controlPointX);
        controlPointY = Clamp01(controlPointY);

        // A control x of exactly 0.5 becomes 0.50001, so A below is -2E-5 instead of 0.
        const float epsilon = 1E-5f;

        // Prevents 0 in the denominator below
        if (controlPointX == 0.5f) controlPointX += epsilon;

        /**
         * The following coefficients derived for simpler calculation:
         * A = (1-2c_x), B = 1-2c_y, 
         **/

        float A = 1 - 2*controlPointX;
        // Inverts x(t) = A*t^2 + 2*c_x*t with the root that gives t = 0 at x = 0. Example: c_x =
        // 0.25, x = 0.5 gives A = 0.5 and t = (sqrt(0.3125) - 0.25) / 0.5 ≈ 0.618.
        float t = (Sqrt(controlPointX*controlPointX + (A*x)) - controlPointX) / A;

        // Same Bezier form on the y axis. Continuing the example with c_y = 0.75: y ≈ -0.5*0.382 +
        // 1.5*0.618 ≈ 0.736.
        return (1-2*controlPointY)*(t*t) + 2*controlPointY*t;
    }

    /// <summary>
    /// Calculates the interpolated position of a Quadratic Bezier Curve that crosses both the bottom left and top right of two-dimensional Unity space.
    /// </summary>
    /// <param name="controlPoint">Defines the position of the control point. The control point should be between (0, 0) and (1, 1), exclusive.</param>
    /// <param name="x">x being converted to quadratic Bezier height.</param>
    /// <returns>Height of given x along modified quadratic Bezier curve. Bottom left point is (0, 0) and top right point is (1, 1).</returns>
    public static float QuadraticBezier(Vector2 controlPoint, float x)
    {
        return QuadraticBezier(controlPoint.x, controlPoint.y, x);
    }

    /// <summary>
    /// Calculates y for given x along cubic Bezier curve through bottom left (0, 0) and top right (1, 1) of two-dimensional space, using two control points.
    /// </summary>
    /// <param name="ax">x of first control point. Should be between 0 and 1.</param>
    /// <param name="ay">y of first control point. Should be between 0 and 1.</param>
    /// <param name="bx">x of second control point. Should be between 0 and 1.</param>
    /// <param name="by">y of second control point. Should be between 0 and 1.</param>
    /// <param name="x">The cubic Bezier curve's x value to convert to y.</param>
    /// <returns>y of cubic Bezier curve at given x.</returns>
    public static float CubicBezier(float ax, float ay, float bx, float by, float x)
    {
        // Power-basis coefficients of x(t) = aX*t^3 + bX*t^2 + cX*t. They sum to 1, so x(0) = 0
        // and x(1) = 1.
        float cX = 3 * ax;
        float bX = 3 * (bx - ax) - cX;
        float aX = 1 - cX - bX;

        float cY = 3 * ay;
        float bY = 3 * (by - ay) - cY;
        float aY = 1 - cY - bY;

        // x is the first guess for t. It is exact when the control x values are 1/3 and 2/3, since
        // x(t) = t then, and at the ends x = 0 and x = 1.
        float t = x;

        // Five Newton steps, with no convergence test, and none at the ends: there dx/dt is 0 for a
        // control x of 0 or 1, and the step would be 0 times infinity (NaN) or a jump to the other end.
        for (int i = 0; i < 5 && x != 0 && x != 1; i++) // Newton-Raphson
        {
            float xForT = GetXFromT(t, aX, bX, cX, 0);
            var slopeForT = GetSlopeFromT(t, aX, bX, cX);
            // GetSlopeFromT returns 1 / x'(t), so multiplying applies t - (x(t) - x) / x'(t).
            t -= (xForT - x)*slopeForT;
            // Keeps t in the parameter range [0, 1] between steps.
            t = Clamp01(t);
        }

        return GetYFromT(t, aY, bY, cY, 0);
    }

    /// <summary>
    /// Calculates y for given x along cubic Bezier curve through bottom left (0, 0) and top right (1, 1) of two-dimensional space, using two control points.
    /// </summary>
    /// <param name="controlPointA">Point A in cubic Bezier curve. Should be between (0, 0) and (1, 1).</param>
    /// <param name="controlPointB">Point B in cubic Bezier curve. Should be between (0, 0) and (1, 1).</param>
    /// <param name="x">The cubic Bezier curve's x value to convert to y.</param>
    /// <returns>y of cubic Bezier curve at given x.</returns>
    public static float CubicBezier(Vector2 controlPointA, Vector2 controlPointB, float x)
    {
        return CubicBezier(controlPointA.x, controlPointA.y, controlPointB.x, controlPointB.y, x);
    }

    /// <summary>
    /// Returns a cubic Bezier curve that goes through (ax, ay) and (bx, by), (0, 0), and (1, 1)
    /// </summary>
    public static float CubicBezierThroughTwoPoints(float ax, float ay, float bx, float by, float x)
    {
        /**
             * Uses finite difference method to calculate correct control point positions.
             * Equations derived from Bezier specification.
             * Let P be our unknown control point and Q our known point. For cubic Bezier curves B:
             * P_1 = sum(i=0, i=3) Q_i*B_i(1/3),
             * P_2 = sum(i=0, i=3) Q_i*B_i(2/3),
             * where P_0 = (0,0), Q_0 = (0,0), Q_3 = (1,1), and P_3 = (1,1).
             * Conversion of these equations into systems of equations is done by hand, then solved by hand afterwards.
             **/

        ax = Clamp(ax, 1E-5f, 0.99999f);
        // Only point A is clamped. bx and by enter the solve unchanged.
        ay = Clamp(ay, 1E-5f, 0.99999f);

        // The curve is fitted through point A at parameter 0.3 and point B at 0.7. B1, B2, B3 are
        // 0.441, 0.189, 0.027 at 0.3 and 0.189, 0.441, 0.343 at 0.7.
        const float t1 = 0.3f;
        float a1 = B1(t1), b1 = B2(t1), c1 = B3(t1);

        const float t2 = 0.7f;
        float a2 = B1(t2), b2 = B2(t2), c2 = B3(t2);

        float x_pre_px = (ax - c1); //the prefix for calculation involving values of P_x, ex. ax - B_3(1/3)
        float y_pre_px = (ay - c1);

        float x_pre_qx = (bx - c2);
        float y_pre_qx = (by - c2);

        //Solves systems of equations from the Bezier curve specification, combining t, x, and y parts into one expression
        float px = ((x_pre_px) - x_pre_qx * a1 / a2) / (b1 - a1 * b2 / a2);
        // Solves a1*q + b1*p = A - c1 and a2*q + b2*p = B - c2 per axis. The shared denominator is
        // 0.189 - 0.441*0.441/0.189 ≈ -0.84, so it is never zero.
        float py = ((y_pre_px) - y_pre_qx * a1 / a2) / (b1 - a1 * b2 / a2);

        // Back-substitutes into the point A equation to get the first control point q.
        float qx = (x_pre_px - px * b1) / a1;
        float qy = (y_pre_px - py * b1) / a1;

        // Keeps both control x values strictly inside (0, 1). When a clamp changes a value, the
        // curve no longer passes exactly through the given points.
        qx = Clamp(qx, 1E-5f, 0.99999f);
        px = Clamp(px, 1E-5f, 0.99999f);

        // q is the first control point and p the second. Control y values are unlimited, so the
        // result is clamped to [0, 1].
        return Clamp01(CubicBezier(qx, qy, px, py, x));
    }

    /// <summary>
    /// Returns a cubic Bezier curve that goes through pointA, point B, (0, 0), and (1, 1)
    /// </summary>
    public static float CubicBezierThroughTwoPoints(Vector2 pointA, Vector2 pointB, float x)
    {
        return CubicBezierThroughTwoPoints(pointA.x, pointA.y, pointB.x, pointB.y, x);
    }

    public static float CircularEaseIn(float x)
    {
        // x = 0.5 gives about 0.134. |x| > 1 gives NaN.
        return 1 - Mathf.Sqrt(1-x*x);
    }

    public static float CircularEaseOut(float x)
    {
        // x = 0.5 gives about 0.866. x outside [0, 2] gives NaN.
        return Mathf.Sqrt(1 - ((1 - x) * (1 - x)));
    }

    private static float B0(float t)
    {
        return (1 - t) * (1 - t) * (1 - t);
    }

    private static float B1(float t)
    {
        return 3 * t * (1 - t) * (1 - t);
    }

    private static float B2(float t)
    {
        return 3 * t * t * (1 - t);
    }

    private static float B3(float t)
    {
        return t * t * t;
    }

    /*
     * x must be between minimum and maximum, inclusive. If it is not, return minimum or maximum, respectively.
     */
    private static float Clamp(float x, float minimum, float maximum)
    {
        return x < minimum ? minimum : (x > maximum ? maximum : x);
    }

    //Return x, but if x is not between 0 and 1 inclusive, return 0 or 1.
    private static float Clamp01(float x)
    {
        return x < 0 ? 0 : (x > 1 ? 1 : x);
    }

    private static float FindX(float t, float x0, float x1, float x2, float x3)
    {
        return x0 * B0(t) + x1 * B1(t) + x2 * B2(t) + x3 * B3(t);
    }

    private static float FindY(float t, float y0, float y1, float y2, float y3)
    {
        return y0 * B0(t) + y1 * B1(t) + y2 * B2(t) + y3 * B3(t);
    }

    private static float GetSlopeFromT(float t, float A, float B, float C)
    {
        // Reciprocal of dx/dt. Where the derivative is 0 the float division yields infinity.
        return 1.0f / (3.0f * A * t * t + 2.0f * B * t + C);
    }

    private static float GetXFromT(float t, float A, float B, float C, float D)
    {
        return A * (t*t*t) + B * (t*t) + C * t + D;
    }

    private static float GetYFromT(float t, float E, float F, float G, float H)
    {
        return E * (t * t * t) + F * (t * t) + G * t + H;
    }

    private static float Min(float a, float b)
    {
        return a < b ? a : b;
    }

    private static float Max(float a, float b)
    {
        return a > b ? a : b;
    }

    private static float Pow(float x, float exponent)
    {
        return Mathf.Pow(x, exponent);
    }

    private static float Sqrt(float x)
    {
        return Mathf.Sqrt(x);
    }

    /// <summary>
    /// Even polynomial with f(0) = 0, f(0.5) = 0.5 and f(1) = 1, since 4/9 - 17/9 + 22/9 = 1.
    /// </summary>
    public static float CosineApproximation(float x)
    {
        float x2 = x*x;
        float x4 = x2*x2;
        float x6 = x4*x2;

        return ((4/9f)*x6) - ((17/9f)*x4) + ((22/9f)*x2);
    }

    /*
     * Cubic function defined by inflection point. The simple algorithm here has the constraint
     * that there is an inflection point defined in terms of x. It is not possible define such 
     * for a vertically straight function using the cubic function defined here.
     */
    public static float DoubleCubicSeat(float inflectionX, float inflectionY, float x)
    {
        // Keeping inflectionX inside (0, 1) avoids dividing by zero in x / inflectionX and 1 -
        // inflectionX.
        inflectionX = Clamp(inflectionX, 1E-5f, 0.99999f);
        inflectionY = Clamp01(inflectionY);

        // Both branches reach the inflection point with zero slope. Example: inflection (0.5,
        // 0.5), x = 0.25 gives 0.5 - 0.5*0.5^3 = 0.4375.
        return x <= inflectionX ? inflectionY - inflectionY * Pow(1f - x / inflectionX, 3) :
            inflectionY + (1 - inflectionY) * Pow((x - inflectionX) / (1 - inflectionX), 3);
    }

    public static float DoubleCubicSeat(Vector2 inflectionPosition, float x)
    {
        return DoubleCubicSeat(inflectionPosition.x, inflectionPosition.y, x);
    }

    /* 
     * Linearly blends the x and double cubic seat function according to the 
     * linear blend factor. linearBlend between 0 and 1, inclusive.
     */
    public static float DoubleCubicSeatWithLinearBlend(float inflectionX, float linearBlend, float x)
    {
        inflectionX = Clamp(inflectionX, 1E-5f, 0.99999f);
        linearBlend = Clamp01(linearBlend);

        // After the flip, linearBlend weights plain x. An input of 0 returns x, and 1 returns only
        // the seat, whose inflection height equals inflectionX.
        linearBlend = 1 - linearBlend; //simplifies calculation

        return x <= inflectionX ? linearBlend*x + (1 - linearBlend) * inflectionX * (1 - Pow(1 - x / inflectionX, 3)) :
            linearBlend * x + (1 - linearBlend) * (inflectionX + ((1 - inflectionX) * Pow((x - inflectionX) / (1 - inflectionX), 3)));
    }

    /*
     * Bend the graph using an odd polynomial defined at the inflection point.
     * power between 0 and 4, inclusive.
     */

    public static float DoubleOddPolynomialSeat(float inflectionX, float inflectionY, int power, float x)
    {
        inflectionX = Clamp(inflectionX, 1E-5f, 0.99999f);
        inflectionY = Clamp01(inflectionY);

        // Always odd: power 0..4 gives exponents 1, 3, 5, 7, 9. Power 1 matches DoubleCubicSeat,
        // and power 0 gives two straight segments.
        float exponent = 2*power + 1;

        return x <= inflectionX ? inflectionY - inflectionY * Pow(1 - x/inflectionX, exponent) :
            inflectionY + (1 - inflectionY) * Pow((x - inflectionX) / (1 - inflectionX), exponent);
    }

    public static float DoubleOddPolynomialSeat(Vector2 inflectionPosition, int power, float x)
    {
        return DoubleOddPolynomialSeat(inflectionPosition.x, inflectionPosition.y, power, x);
    }

    public static float DoublePolynomialSigmoid(int power, float x)
    {
        // For odd powers (2*(x-1))^power is negative, hence the added term. Both halves give 0.5
        // at x = 0.5. At x = 0.75, power 2 gives 0.875 and power 3 gives 0.9375.
        return power % 2 == 0 ? x <= .5 ? Pow(2*x, power) / 2 : 1 - Pow(2*(x-1), power) / 2 : 
            x <= .5 ? Pow(2 * x, power) / 2 : 1 + Pow(2 * (x - 1), power) / 2;
    }

    /*
     * This function defines a quadratic curve, using the inflection points and an additional third arbitrary point. See the original fizzy prototype for the original derivation.
     */
    public static float QuadraticThroughGivenPoint(float pointX, float pointY, float x)
    {
        pointX = Clamp(pointX, 1E-5f, 0.99999f);
        pointY = Clamp01(pointY);

        //simplifying calculations
        float a = ((1 - pointY) / (1 - pointX)) - pointY / pointX;
        float c = ((a * pointX * pointX) - pointY) / pointX;
        // The parabola can leave [0, 1] inside the range, e.g. a point at (0.1, 0.9) peaks near
        // 2.75.
        return Clamp01(a * x * x - c * x);
    }

    public static float QuadraticThroughGivenPoint(Vector2 point, float x)
    {
        return QuadraticThroughGivenPoint(point.x, point.y, x);
    }
}
