/*
 * A graph node that holds a value together with two separate lists, one of neighbor nodes and one
 * of integer costs. Nothing in the node keeps the two lists the same length or pairs their
 * entries.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Extensions.Graph
{
	public class GraphNode<T>
	{
		private T data;
		private List<GraphNode<T>> neighbors;
		private List<int> costs;

		public GraphNode()
		{

		}

		public GraphNode(T value)
		{
			this.data = value;
		}

		public GraphNode(T value, List<GraphNode<T>> neighbors)
		{
			this.data = value;
			// Keeps the caller's list itself, not a copy, so later edits to that list show up in
			// this node.
			this.neighbors = neighbors;
		}

		public T Value { get => data; set => data = value; }

		public List<GraphNode<T>> Neighbors
		{
			get
			{
				// The list is created on first access, so callers can add to it without a null
				// check.
				if (neighbors == null)
				{
					neighbors = new List<GraphNode<T>>();
				}
				return neighbors;
			}

		}

		public List<int> Costs
		{
			get
			{
				if (costs == null)
				{
					costs = new List<int>();
				}
				return costs;
			}
		}
	}
}
