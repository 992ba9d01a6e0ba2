using System;
using UnityEngine;

namespace Extensions.AI
{
	/// <summary>
	/// Holds one hidden layer: input -&gt; hidden -&gt; output, each step being a weight product
	/// plus a bias, then the activation function.
	/// </summary>
	[Serializable]
	public class NeuralNetwork
	{
		private readonly int inputNodeCount;
		private readonly int hiddenNodeCount;
		private readonly int outputNodeCount;

		[SerializeField]
		private WeightMatrix bias_h;
		[SerializeField]
		private WeightMatrix bias_o;
		[SerializeField]
		private WeightMatrix weights_ih;
		[SerializeField]
		private WeightMatrix weights_ho;

		private ActivationFunction activationFunction = new SigmoidActivationFunction();
		[SerializeField]
		private float learningRate = .1f;

		/// <summary>
		/// Deep-copies the four matrices, so training the copy leaves the source unchanged. The
		/// activation function and learning rate are not taken from the source; the copy starts
		/// with the field defaults (sigmoid, 0.1).
		/// </summary>
		public NeuralNetwork(NeuralNetwork neuralNetwork)
		{
			inputNodeCount = neuralNetwork.inputNodeCount;
			hiddenNodeCount = neuralNetwork.hiddenNodeCount;
			outputNodeCount = neuralNetwork.outputNodeCount;

			weights_ih = neuralNetwork.weights_ih.Copy();
			weights_ho = neuralNetwork.weights_ho.Copy();

			bias_h = neuralNetwork.bias_h.Copy();
			bias_o = neuralNetwork.bias_o.Copy();
		}

		public NeuralNetwork(int inputNodeCount, int hiddenNodeCount, int outputNodeCount)
		{
			this.inputNodeCount = inputNodeCount;
			this.hiddenNodeCount = hiddenNodeCount;
			this.outputNodeCount = outputNodeCount;

			// Shapes are rows x columns. With 3 inputs, 4 hidden and 2 outputs, weights_ih is 4x3
			// and weights_ho is 2x4. A 3x1 input column then yields 4x1 hidden and 2x1 output.
			weights_ih = new WeightMatrix(this.hiddenNodeCount, this.inputNodeCount);
			weights_ho = new WeightMatrix(this.outputNodeCount, this.hiddenNodeCount);
			weights_ih.Randomize();
			weights_ho.Randomize();

			bias_h = new WeightMatrix(this.hiddenNodeCount, 1);
			bias_o = new WeightMatrix(this.outputNodeCount, 1);
			bias_h.Randomize();
			bias_o.Randomize();
		}

		public ActivationFunction ActivationFunction
		{
			get => activationFunction;
			set => activationFunction = value;
		}

		public float LearningRate
		{
			get => learningRate;
			// Negative rates are clamped to 0. A rate of 0 makes every training step add zero
			// deltas.
			set => learningRate = (value < 0) ? 0 : value;
		}

		/// <summary>
		/// Generate predictions.
		/// </summary>
		/// <param name="input"></param>
		/// <returns></returns>
		public float[] Evaluate(float[] input)
		{
			// Feed-forward
			WeightMatrix inputs = WeightMatrix.FromArray(input);

			// input.Length must equal the input node count, or Multiply throws ArgumentException.
			WeightMatrix hidden = WeightMatrix.Multiply(weights_ih, inputs);
			hidden.Add(bias_h);
			hidden.Map(activationFunction.Evaluate);

			WeightMatrix output = WeightMatrix.Multiply(weights_ho, hidden);
			output.Add(bias_o);
			output.Map(activationFunction.Evaluate);

			// One value per output node. Each lies in (0, 1) while the sigmoid is used.
			return output.ToArray();
		}

		/// <summary>
		/// Train the network on a set of inputs with a desired output value.
		/// </summary>
		/// <param name="input"></param>
		/// <param name="desiredOutput"></param>
		public void Train(float[] input, float[] desiredOutput)
		{
			// Feed-forward

			// Generate hidden outputs
			WeightMatrix inputs = WeightMatrix.FromArray(input);
			WeightMatrix hidden = WeightMatrix.Multiply(weights_ih, inputs);
			hidden.Add(bias_h);
			hidden.Map(activationFunction.Evaluate);

			// Generate outputs
			WeightMatrix output = WeightMatrix.Multiply(weights_ho, hidden);
			output.Add(bias_o);
			output.Map(activationFunction.Evaluate);

			// Backpropagation

			// Calculate output errors
			WeightMatrix desired = WeightMatrix.FromArray(desiredOutput);
			// desiredOutput.Length must equal the output node count, or Subtract throws
			// ArgumentException.
			WeightMatrix outputErrors = WeightMatrix.Subtract(desired, output);

			// Calculate gradient, learningRate is our delta for training
			WeightMatrix gradient = WeightMatrix.Map(output, activationFunction.EvaluateDerivative);
			gradient.Map((v, i, j) => v * outputErrors.ToArray()[i]);
			gradient.Multiply(learningRate);

			// Calculate deltas
			WeightMatrix hiddenTransposed = WeightMatrix.Transpose(hidden);
			// Gradient (outputs x 1) times hidden transposed (1 x hidden) gives outputs x hidden,
			// the shape of weights_ho.
			WeightMatrix weightMatrix_ho_deltas = WeightMatrix.Multiply(gradient, hiddenTransposed);


			// Adjust weights by deltas
			weights_ho.Add(weightMatrix_ho_deltas);
			// Adjust bias by deltas
			bias_o.Add(gradient);

			// Calculate hidden layer errors
			WeightMatrix weights_ho_transposed = WeightMatrix.Transpose(weights_ho);
			WeightMatrix hidden_errors = WeightMatrix.Multiply(weights_ho_transposed, outputErrors);

			// Calculate hidden gradient
			WeightMatrix hidden_gradient = WeightMatrix.Map(hidden, activationFunction.EvaluateDerivative);
			hidden_gradient.Map((v, i, j) => v * hidden_errors.ToArray()[i]);
			hidden_gradient.Multiply(learningRate);

			// Calculate input deltas
			WeightMatrix inputsMatrixTransposed = WeightMatrix.Transpose(inputs);
			// Hidden gradient (hidden x 1) times inputs transposed (1 x inputs) gives hidden x
			// inputs, the shape of weights_ih.
			WeightMatrix weights_ih_deltas = WeightMatrix.Multiply(hidden_gradient, inputsMatrixTransposed);

			// Adjust weights by deltas
			weights_ih.Add(weights_ih_deltas);
			// Adjust bias by deltas
			bias_h.Add(hidden_gradient);
		}

		/// <summary>
		/// Serialize neural network using JSON.
		/// </summary>
		/// <returns></returns>
		public string Serialize()
		{
			bias_h.StoreCells();
			bias_o.StoreCells();
			weights_ih.StoreCells();
			weights_ho.StoreCells();
			return JsonUtility.ToJson(this);
		}

		/// <summary>
		/// Deserialize neural network from JSON.
		/// </summary>
		/// <param name="data"></param>
		/// <returns></returns>
		public static NeuralNetwork Deserialize(string data)
		{
			NeuralNetwork neuralNetwork = JsonUtility.FromJson<NeuralNetwork>(data);
			neuralNetwork.bias_h.RestoreCells();
			neuralNetwork.bias_o.RestoreCells();
			neuralNetwork.weights_ih.RestoreCells();
			neuralNetwork.weights_ho.RestoreCells();
			// The activation function is not serialized; as with Copy, it is the sigmoid.
			neuralNetwork.activationFunction = new SigmoidActivationFunction();
			return neuralNetwork;
		}

		/// <summary>
		/// Copy the current neural network.
		/// </summary>
		/// <returns></returns>
		public NeuralNetwork Copy()
		{
			return new NeuralNetwork(this);
		}

		/// <summary>
		/// Mutate the network by providing a mutation function.
		/// </summary>
		/// <param name="func"></param>
		public void Mutate(Func<float> func)
		{
			// func takes no argument, so every weight and bias is replaced by its result rather
			// than adjusted from the current value.
			weights_ih.Map(func);
			weights_ho.Map(func);
			bias_h.Map(func);
			bias_o.Map(func);
		}

	}

	/// <summary>
	/// Sigmoid activation function.
	/// </summary>
	public class SigmoidActivationFunction : ActivationFunction
	{
		public override float Evaluate(float t)
		{
			// Output lies in (0, 1); for example, 0 maps to 0.5.
			return 1 / (1 + (float)Math.Exp(-t));
		}

		public override float EvaluateDerivative(float t)
		{
			// t must already be a sigmoid output, not the raw input. For example, t = 0.5 gives
			// 0.25.
			return t * (1 - t);
		}
	}
}
