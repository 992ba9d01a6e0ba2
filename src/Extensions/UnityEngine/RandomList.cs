/*
 * Picks items at random, each with a probability in proportion to the weight it was added with.
 * Items and weights are kept in two parallel lists aligned by index, and totalWeight holds their
 * sum. Add, Remove and Clear update all three together, so NextItem can scale a single random draw
 * by the total. Enumeration yields only the items, in insertion order.
 */
using System;
using System.Collections.Generic;

namespace Extensions.UnityEngine
{
    /// <summary>
    /// List wrapper to generate random elements.
    /// </summary>
    public sealed class RandomList<T> : IEnumerable<T>
    {
        private readonly Random random;
        private readonly List<T> itemList;
        private readonly List<float> weightList;
        private float totalWeight;

        public RandomList()
        {
            random = new Random();
            itemList = new List<T>();
            weightList = new List<float>();
            totalWeight = 0;
        }

        /// <summary>
        /// The same seed gives the same sequence of NextItem picks for the same adds.
        /// </summary>
        public RandomList(int seed)
        {
            random = new Random(seed);
            itemList = new List<T>();
            weightList = new List<float>();
            totalWeight = 0;
        }

        public int Count
        {
            get { return itemList.Count; }
        }

        public T NextItem
        {
            get
            {
                if (itemList.Count > 0)
                {
                    // The result starts as the first item, which is returned if rounding leaves no
                    // cumulative sum above the draw.
                    var result = itemList[0];
                    float weightCounter = 0f;
                    // The draw lies in [0, totalWeight), and the loop takes the first item whose
                    // cumulative weight exceeds it. With weights 1 and 3, a draw of 0.5 picks the
                    // first item, and a draw of 2.0 picks the second (1 is not above 2, but 4 is).
                    float rndValue = (float)random.NextDouble() * totalWeight;
                    for (int i = 0; i < itemList.Count; ++i)
                    {
                        weightCounter += weightList[i];
                        if (weightCounter > rndValue)
                        {
                            result = itemList[i];
                            break;
                        }
                    }
                    return result;
                }
                return default(T);
            }
        }

        public float TotalWeight
        {
            get { return totalWeight; }
        }

        public void Add(T item, float weight)
        {
            // Weights that are zero, negative or NaN are dropped without notice, so every stored
            // weight is positive.
            if (weight > 0)
            {
                totalWeight += weight;
                itemList.Add(item);
                weightList.Add(weight);
            }
        }

        public void Clear()
        {
            totalWeight = 0;
            itemList.Clear();
            weightList.Clear();
        }

        public bool Contains(T item)
        {
            return itemList.Contains(item);
        }

        public bool Remove(T item)
        {
            // Only the first matching occurrence is removed, and only its own weight is subtracted
            // from the total.
            var index = itemList.IndexOf(item);
            if (index >= 0)
            {
                var weight = weightList[index];
                totalWeight -= weight;
                itemList.RemoveAt(index);
                weightList.RemoveAt(index);
                return true;
            }
            return false;
        }

        public IEnumerator<T> GetEnumerator()
        {
            return itemList.GetEnumerator();
        }

        global::System.Collections.IEnumerator global::System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
