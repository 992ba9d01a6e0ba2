/*
 * Holds a two-dimensional grid of floats and gives the matrix arithmetic a feed-forward network
 * needs: column vectors from arrays, products, transposes, element sums and differences, and
 * element-wise mapping. The static methods return new matrices. Instance Add, Multiply and Map
 * overwrite this matrix's own cells. Most operations fill their result by walking the grid row by
 * row through Map. Saving to JSON goes through StoreCells, which flattens the grid into serialized
 * fields, and after loading, RestoreCells must run before the matrix is used.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Extensions.AI
{
	[Serializable]
	public class WeightMatrix
	{
		private float[,] data;
		// JsonUtility cannot store the two-dimensional array, so Serialize keeps its shape and its
		// cells, row by row, in these fields, and Deserialize rebuilds the array from them.
		[SerializeField]
		private int rows;
		[SerializeField]
		private int columns;
		[SerializeField]
		private float[] cells;

		public WeightMatrix(WeightMatrix weightMatrix)
		{
			// Going through Copy gives the new matrix its own array, so later changes to either
			// matrix do not reach the other.
			this.data = weightMatrix.Copy().data;
		}

		public WeightMatrix(int rows, int cols)
		{
			data = new float[rows, cols];
		}

		public int Rows => data.GetLength(0);
		public int Columns => data.GetLength(1);

		public WeightMatrix Copy()
		{
			WeightMatrix result = new WeightMatrix(data.GetLength(0), data.GetLength(1));
			// The lambda reads the source's data, not result's, so each new cell takes the
			// original value at the same position.
			result.Map((v, i, j) => data[i, j]);
			return result;
		}

		public static WeightMatrix FromArray(float[] array)
		{
			// Makes a column vector: [1, 2, 3] becomes a 3×1 matrix.
			WeightMatrix result = new WeightMatrix(array.Length, 1);

			for (int i = 0; i < array.Length; i++)
			{
				result.data[i, 0] = array[i];
			}

			return result;
		}

		public static WeightMatrix Subtract(WeightMatrix a, WeightMatrix b)
		{
			// Return if columns and rows are not equal
			if (a.Rows != b.Rows || a.Columns != b.Columns)
			{
				throw new ArgumentException("Columns and rows of A must match columns and rows of B.");
			}

			// Create weight matrix
			WeightMatrix result = new WeightMatrix(a.Rows, a.Columns);
			result.Map((v, i, j) => a.data[i, j] - b.data[i, j]);

			return result;
		}

		public float[] ToArray()
		{
			// Cells come out row by row, so [[a, b], [c, d]] gives a, b, c, d, and a column vector
			// gives back its elements in their original order.
			List<float> list = new List<float>(Rows * Columns);
			for (int i = 0; i < Rows; i++)
			{
				for (int j = 0; j < Columns; j++)
				{
					list.Add(this.data[i, j]);
				}
			}
			return list.ToArray();
		}

		// One generator for all matrices: generators made in the same tick would share a time seed.
		private static readonly global::System.Random random = new global::System.Random();

		public void Randomize()
		{
			// NextDouble is in [0, 1), so doubling and subtracting one puts each cell in [-1, 1).
			Map(() => ((float)random.NextDouble() * 2) - 1);
		}

		public static WeightMatrix Add(WeightMatrix a, WeightMatrix b)
		{
			// Return if columns and rows are not equal
			if (a.Rows != b.Rows || a.Columns != b.Columns)
			{
				throw new ArgumentException("Columns and rows of A must match columns and rows of B.");
			}

			// Create weight matrix
			WeightMatrix result = new WeightMatrix(a.Rows, a.Columns);
			result.Map((v, i, j) => a.data[i, j] + b.data[i, j]);

			return result;
		}

		public static WeightMatrix Transpose(WeightMatrix weightMatrix)
		{
			WeightMatrix result = new WeightMatrix(weightMatrix.Columns, weightMatrix.Rows);
			// Cell (i, j) of the result takes cell (j, i) of the source, so a 2×3 matrix becomes
			// 3×2.
			result.Map((v, i, j) => weightMatrix.data[j, i]);
			return result;
		}

		public static WeightMatrix Multiply(WeightMatrix a, WeightMatrix b)
		{
			// Return if columns of A don't match rows of B
			if (a.Columns != b.Rows)
			{
				throw new ArgumentException("Columns of A must match rows of B.");
			}

			// Create weight matrix
			WeightMatrix result = new WeightMatrix(a.Rows, b.Columns);
			for (int i = 0; i < result.Rows; i++)
			{
				for (int j = 0; j < result.Columns; j++)
				{
					float sum = 0;
					// For example, a 2×3 matrix times a 3×1 matrix gives a 2×1 result, and each
					// result cell sums three products.
					for (int k = 0; k < a.Columns; k++)
					{
						sum += a.data[i, k] * b.data[k, j];
					}

					result.data[i, j] = sum;
				}
			}

			return result;
		}

		public void Multiply(WeightMatrix weightMatrix)
		{
			// Replaces the grid with the product, so the shape becomes this matrix's Rows by the
			// argument's Columns.
			this.data = WeightMatrix.Multiply(this, weightMatrix).data;
		}

		public void Multiply(float value)
		{
			Map(v => v * value);
		}

		public void Map(Func<float> func)
		{
			for (int i = 0; i < Rows; i++)
			{
				for (int j = 0; j < Columns; j++)
				{
					// Current values are ignored; every cell gets a fresh value from func.
					data[i, j] = func.Invoke();
				}
			}
		}

		public void Map(Func<float, float> func)
		{
			for (int i = 0; i < Rows; i++)
			{
				for (int j = 0; j < Columns; j++)
				{
					data[i, j] = func.Invoke(data[i, j]);
				}
			}
		}

		public static WeightMatrix Map(WeightMatrix weightMatrix, Func<float, float> func)
		{
			// Works on a copy, so the matrix passed in keeps its values.
			WeightMatrix matrix = weightMatrix.Copy();
			matrix.Map(func);
			return matrix;
		}

		public void Map(Func<float, int, int, float> func)
		{
			for (int i = 0; i < Rows; i++)
			{
				for (int j = 0; j < Columns; j++)
				{
					this.data[i, j] = func.Invoke(data[i, j], i, j);
				}
			}
		}

		public void Add(WeightMatrix weightMatrix)
		{
			// There is no shape check here; an argument with fewer rows or columns than this
			// matrix throws IndexOutOfRangeException.
			Map((v, i, j) => v + weightMatrix.data[i, j]);
		}

		/// <summary>
		/// Serialize WeightMatrix .
		/// </summary>
		/// <returns></returns>
		public string Serialize()
		{
			// The grid itself is not a serialized field, so it has to be flattened into rows,
			// columns and cells before ToJson runs.
			StoreCells();
			return JsonUtility.ToJson(this);
		}

		internal void StoreCells()
		{
			rows = Rows;
			columns = Columns;
			cells = ToArray();
		}

		internal void RestoreCells()
		{
			data = new float[rows, columns];
			// Reverses ToArray's row-by-row order: with 3 columns, cell (1, 2) reads cells[5].
			Map((v, i, j) => cells[i * columns + j]);
		}

		/// <summary>
		/// Deserialize WeightMatrix .
		/// </summary>
		/// <param name="data"></param>
		/// <returns></returns>
		public static WeightMatrix Deserialize(string data)
		{
			WeightMatrix matrix = JsonUtility.FromJson<WeightMatrix>(data);
			// The JSON carries only rows, columns and cells, so the grid has to be rebuilt from
			// them here.
			matrix.RestoreCells();
			return matrix;
		}
	}
}
