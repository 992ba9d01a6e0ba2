/*
 * Defines an activation interface and a tanh version. EvaluateDerivative returns 1 - t*t, which is
 * the tanh slope only when t is already tanh(x); for example x = 0 gives t = 0 and slope 1.
 */
using System;

namespace Extensions.AI
{
    public abstract class ActivationFunction
    {
        public abstract float Evaluate(float t);

        public abstract float EvaluateDerivative(float t);
    }

    public class HyperbolicTangentActivationFunction : ActivationFunction
    {
        public override float Evaluate(float t)
        {
            return (float)Math.Tanh(t);
        }

        public override float EvaluateDerivative(float t)
        {
            return (1 - t * t);
        }
    }
}
