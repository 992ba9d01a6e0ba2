/*
 * Calls the utility library directly: neural networks and their weight matrices; colour, polar,
 * grid, graph and tree types; and the collection, enum, delegate, statistics, random, rect, vector
 * and shaping helpers. The class does not derive from GameTest, so no engine is reset and no frame
 * runs, and every check is a plain call followed by an xUnit assertion. The Near overloads compare
 * floats with an absolute tolerance, flattening Vector2 and Rect into arrays first.
 */
using System;
using System.Collections.Generic;
using Extensions.AI;
using Extensions.ColorSpaces;
using Extensions.Geometry;
using Extensions.Graph;
using Extensions.Grids;
using Extensions.NumericDataStructures;
using Extensions.System;
using Extensions.System.Colections;
using Extensions.UnityEngine;
using UnityEngine;
using Xunit;
using Tuple2 = Extensions.Tuple.Tuple<int, string>;

namespace Game.Tests
{
    /// <summary>The utility library's plain calls: no frames are needed.</summary>
    public class LibraryTests
    {
        private static void Near(float[] expected, float[] actual, float tolerance = 1e-5f)
        {
            Assert.Equal(expected.Length, actual.Length);
            // Absolute difference per element, 1e-5 by default; a failure names the element's
            // index.
            for (int i = 0; i < expected.Length; i++) Assert.True(Math.Abs(expected[i] - actual[i]) <= tolerance, $"[{i}] {expected[i]} != {actual[i]}");
        }

        private static void Near(Vector2 expected, Vector2 actual) => Near(new[] { expected.x, expected.y }, new[] { actual.x, actual.y });

        private static void Near(Rect expected, Rect actual)
            => Near(new[] { expected.x, expected.y, expected.width, expected.height }, new[] { actual.x, actual.y, actual.width, actual.height });

        [Fact]
        public void NeuralNetworkFeedsForwardCopiesAndMutates()
        {
            var nn = new NeuralNetwork(3, 4, 2);
            // The outputs fit Mutate setting every weight and bias to the generator's value, so 0
            // gives each node sigmoid(0) = 0.5.
            nn.Mutate(() => 0f);
            Near(new[] { 0.5f, 0.5f }, nn.Evaluate(new[] { 1f, 2f, 3f }));
            NeuralNetwork copy = nn.Copy();
            nn.Mutate(() => 1f);
            // With every weight and bias at 1, each hidden node gives sigmoid(1 + 2 + 3 + 1) =
            // sigmoid(7) ≈ 0.99909, and each output gives sigmoid(4 × 0.99909 + 1) =
            // sigmoid(4.99636) ≈ 0.99328.
            Near(new[] { 0.9932829f, 0.9932829f }, nn.Evaluate(new[] { 1f, 2f, 3f }));
            // Serialize and Deserialize carry the weights and the learning rate, which is 0.1 by
            // default.
            NeuralNetwork stored = NeuralNetwork.Deserialize(nn.Serialize());
            Near(new[] { 0.9932829f, 0.9932829f }, stored.Evaluate(new[] { 1f, 2f, 3f }));
            Assert.Equal(0.1f, stored.LearningRate);
            // The copy still has the zero weights after nn was mutated, so Copy shares no weights.
            Near(new[] { 0.5f, 0.5f }, copy.Evaluate(new[] { 1f, 2f, 3f }));
            // An input of the wrong length throws.
            Assert.Throws<ArgumentException>(() => nn.Evaluate(new[] { 1f, 2f }));

            // A negative learning rate is held at 0.
            nn.LearningRate = -3;
            Assert.Equal(0f, nn.LearningRate);
            Assert.Equal(0.5f, new SigmoidActivationFunction().Evaluate(0));
            // EvaluateDerivative takes the function's output, not its input: for sigmoid y(1 − y)
            // = 0.5 × 0.5 = 0.25, and for tanh 1 − y² = 1 − 0.462² = 0.786556.
            Assert.Equal(0.25f, new SigmoidActivationFunction().EvaluateDerivative(0.5f));
            var tanh = new HyperbolicTangentActivationFunction();
            Assert.Equal(0.46211717f, tanh.Evaluate(0.5f), 5);
            Assert.Equal(0.786556f, tanh.EvaluateDerivative(0.462f), 5);
            nn.ActivationFunction = tanh;
            // With tanh, each hidden node gives tanh(7) ≈ 1, and each output gives tanh(5) ≈
            // 0.9999092.
            Near(new[] { 0.9999092f, 0.9999092f }, nn.Evaluate(new[] { 1f, 2f, 3f }));
        }

        [Fact]
        public void NeuralNetworkTrainsTowardTheDesiredOutputWithManyNodes()
        {
            var single = new NeuralNetwork(2, 1, 1);
            single.Mutate(() => 0f);
            single.Train(new[] { 1f, 1f }, new[] { 1f });
            // Fits one gradient step at learning rate 0.1. Error 0.5 × sigmoid slope 0.25 × 0.1
            // gives 0.0125 on the bias, and 0.0125 × hidden output 0.5 gives 0.00625 on the
            // weight. The output's input becomes 0.015625, and sigmoid gives about 0.5 + 0.015625
            // / 4 = 0.50390625.
            Near(new[] { 0.50390625f }, single.Evaluate(new[] { 1f, 1f }));

            // Two hidden and two output nodes: each output's gradient takes its own error.
            var nn = new NeuralNetwork(2, 2, 2);
            float weight = 0;
            // The generator yields 0.05, 0.10, 0.15 and so on, so the weights differ and the two
            // outputs start apart.
            nn.Mutate(() => weight += 0.05f);
            float[] before = nn.Evaluate(new[] { 1f, 1f });
            for (int i = 0; i < 20; i++) nn.Train(new[] { 1f, 1f }, new[] { 1f, 0f });
            float[] after = nn.Evaluate(new[] { 1f, 1f });
            // Twenty steps toward (1, 0) must raise the first output and lower the second.
            Assert.True(after[0] > before[0] + 0.02f && after[1] < before[1] - 0.1f, $"{before[0]}, {before[1]} -> {after[0]}, {after[1]}");
        }

        [Fact]
        public void WeightMatrixAlgebra()
        {
            // FromArray gives a 3 × 1 column, so its transpose times it is the 1 × 1 dot product 1
            // + 4 + 9 = 14, and it times its transpose is the 3 × 3 outer product.
            WeightMatrix a = WeightMatrix.FromArray(new[] { 1f, 2f, 3f });
            WeightMatrix dot = WeightMatrix.Multiply(WeightMatrix.Transpose(a), a);
            Assert.Equal(new[] { 14f }, dot.ToArray());
            WeightMatrix outer = WeightMatrix.Multiply(a, WeightMatrix.Transpose(a));
            Assert.Equal(new[] { 3, 3 }, new[] { outer.Rows, outer.Columns });
            Assert.Equal(new[] { 1f, 2, 3, 2, 4, 6, 3, 6, 9 }, outer.ToArray());
            Assert.Equal(new[] { 2f, 4, 6 }, WeightMatrix.Add(a, a).ToArray());
            Assert.Equal(new[] { 0f, 0, 0 }, WeightMatrix.Subtract(a, a).ToArray());
            Assert.Throws<ArgumentException>(() => WeightMatrix.Add(new WeightMatrix(2, 2), a));
            // Add needs equal sizes, and Multiply needs the left matrix's columns to match the
            // right's rows, so 3 × 1 by 3 × 1 fails.
            Assert.Throws<ArgumentException>(() => WeightMatrix.Multiply(a, a));

            var m = new WeightMatrix(2, 3);
            m.Map((v, i, j) => i * 10 + j);
            // Map passes value, row and column, and the result shows that ToArray reads row by
            // row: row 0 is 0, 1, 2.
            Assert.Equal(new[] { 0f, 1, 2, 10, 11, 12 }, m.ToArray());
            Assert.Equal(new[] { 0f, 10, 1, 11, 2, 12 }, WeightMatrix.Transpose(m).ToArray());
            Assert.Equal(new[] { 0f, 10, 1, 11, 2, 12 }, WeightMatrix.Transpose(WeightMatrix.Deserialize(m.Serialize())).ToArray());
            // The copy constructor copies the values, so scaling m leaves copy as it was.
            var copy = new WeightMatrix(m);
            m.Multiply(2f);
            Assert.Equal(new[] { 0f, 2, 4, 20, 22, 24 }, m.ToArray());
            Assert.Equal(new[] { 0f, 1, 2, 10, 11, 12 }, copy.ToArray());
            // The static Map returns a new matrix, while the instance Map and Add change their
            // own.
            Assert.Equal(new[] { 1f, 2, 3, 11, 12, 13 }, WeightMatrix.Map(copy, v => v + 1).ToArray());
            copy.Add(copy);
            Assert.Equal(new[] { 0f, 2, 4, 20, 22, 24 }, copy.ToArray());
            // Multiplying by a matrix replaces m with the product: 2 × 3 times a column of ones
            // gives the row sums 0 + 2 + 4 = 6 and 20 + 22 + 24 = 66.
            m.Multiply(WeightMatrix.FromArray(new[] { 1f, 1f, 1f }));
            Assert.Equal(new[] { 6f, 66 }, m.ToArray());
            m.Randomize();
            // Randomize keeps every value within −1 to 1.
            Assert.All(m.ToArray(), v => Assert.InRange(v, -1f, 1f));
        }

        [Fact]
        public void GrayAndTransparentColoursConvert()
        {
            var gray = new GrayColor(0.2f);
            // Components print with three decimals, and alpha is 1 unless given.
            Assert.Equal("Gray(0.200, 1.000)", gray.ToString());
            Assert.Equal(new Color(0.2f, 0.2f, 0.2f, 1f), (Color)gray);
            Assert.Equal(new Vector4(0.2f, 0.2f, 0.2f, 1f), (Vector4)gray);
            // 0.2 × 255 = 51, which is hex 33 for each channel, and alpha 1 gives FF.
            Assert.Equal("333333", gray.ToHtmlStringRGB());
            Assert.Equal("333333FF", gray.ToHtmlStringRGBA());
            Assert.True(gray == new GrayColor(0.2f, 1f));
            // Alpha takes part in equality, and equal values give equal hashes.
            Assert.True(gray != gray.WithAlpha(0f));
            Assert.Equal(0f, gray.WithAlpha(0f).a);
            Assert.Equal(new GrayColor(0.6f), gray.WithValue(0.6f));
            Assert.Equal(gray.GetHashCode(), new GrayColor(0.2f, 1f).GetHashCode());

            var clear = new TransparentColor();
            // A transparent colour is black with alpha 0.
            Assert.Equal("000000", clear.ToHtmlStringRGB());
            Assert.Equal("00000000", clear.ToHtmlStringRGBA());
            Assert.Equal(new Color(0, 0, 0, 0), (Color)clear);
            Assert.Equal(Vector4.zero, (Vector4)clear);
            Assert.Equal("Transparent", clear.ToString());
        }

        [Fact]
        public void PolarVectorsWrapTheAzimuthAndConvert()
        {
            // The azimuth is wrapped by whole turns: 3π/2 − 2π = −π/2 and −3π/2 + 2π = π/2.
            Assert.Equal(-Mathf.PI / 2, new PolarVector2(1, 3 * Mathf.PI / 2).azimuth, 5);
            Assert.Equal(Mathf.PI / 2, new PolarVector2(1, -3 * Mathf.PI / 2).azimuth, 5);
            Assert.Equal(-Mathf.PI, PolarVector2.Left.azimuth, 5);
            Assert.Equal(0f, PolarVector2.Right.azimuth, 5);
            // A Vector2 converts to polar form and back implicitly: (0, 2) has radius 2 and
            // azimuth π/2.
            PolarVector2 up = new Vector2(0, 2);
            Assert.Equal(2f, up.radius);
            Assert.Equal(Mathf.PI / 2, up.azimuth, 5);
            Near(new Vector2(0, 2), new PolarVector2(2, Mathf.PI / 2));
            // Radius 3 at π lands at (−3, 0).
            Near(new Vector2(-3, 0), PolarVector2.PolarToCartesian(new PolarVector2(3, Mathf.PI)));
        }

        [Fact]
        public void GraphNodesHoldNeighboursAndCosts()
        {
            var a = new GraphNode<string>("a");
            a.Neighbors.Add(new GraphNode<string>("b"));
            // Neighbors and Costs are separate lists kept in step by index.
            a.Costs.Add(5);
            Assert.Equal("b", a.Neighbors[0].Value);
            Assert.Equal(5, a.Costs[0]);
            // A node made without a list starts with an empty one.
            Assert.Empty(new GraphNode<int>().Neighbors);
            var shared = new List<GraphNode<string>> { a };
            // The list passed in is used as it is, so a node added to it later shows among c's
            // neighbours; Grid2DAlignment, by contrast, copies.
            var c = new GraphNode<string>("c", shared);
            shared.Add(new GraphNode<string>("d"));
            Assert.Equal(2, c.Neighbors.Count);
        }

        [Fact]
        public void GridDirectionsRotateAndFlip()
        {
            Assert.Equal(Grid2DDirection.South, Grid2DDirection.North.Opposite());
            Assert.Equal(Grid2DDirection.NorthEast, Grid2DDirection.North.CW45());
            Assert.Equal(Grid2DDirection.NorthWest, Grid2DDirection.North.CCW45());
            Assert.Equal(Grid2DDirection.East, Grid2DDirection.North.CW90());
            Assert.Equal(Grid2DDirection.West, Grid2DDirection.North.CCW90());
            Assert.Equal(Grid2DDirection.SouthWest, Grid2DDirection.NorthWest.CCW90());
            Assert.Equal(Grid2DDirection.SouthWest, Grid2DDirection.SouthEast.CW90());
            // For each enum value, two 45° turns equal one 90° turn, two 90° turns equal Opposite,
            // and a turn followed by its reverse cancels out.
            foreach (Grid2DDirection d in Enum.GetValues(typeof(Grid2DDirection)))
            {
                Assert.Equal(d.CW90(), d.CW45().CW45());
                Assert.Equal(d.CCW90(), d.CCW45().CCW45());
                Assert.Equal(d.Opposite(), d.CW90().CW90());
                Assert.Equal(d.Opposite(), d.CCW90().CCW90());
                Assert.Equal(d, d.CW45().CCW45());
                Assert.Equal(d, d.Opposite().Opposite());
            }
            // A value outside the enum makes each method throw ArgumentException.
            var unknown = (Grid2DDirection)99;
            Assert.Throws<ArgumentException>(() => unknown.Opposite());
            Assert.Throws<ArgumentException>(() => unknown.CW45());
            Assert.Throws<ArgumentException>(() => unknown.CCW45());
            Assert.Throws<ArgumentException>(() => unknown.CW90());
            Assert.Throws<ArgumentException>(() => unknown.CCW90());
        }

        [Fact]
        public void GridAlignmentsAndGroupingsKeepACopyOfTheirPoints()
        {
            var points = new List<Point2D> { new Point2D(0, 0), new Point2D(1, 1) };
            var line = new Grid2DAlignment(Grid2DAlignmentType.Diagonal, points);
            var group = new Grid2DGrouping(Grid2DNeighborhood.Moore, points);
            // Adding to the source list after construction leaves both objects at two points, so
            // each keeps its own copy.
            points.Add(new Point2D(2, 2));
            Assert.Equal(2, line.Length);
            Assert.Equal(2, group.PointCount);
            Assert.True(line.Contains(new Point2D(1, 1)) && group.Contains(new Point2D(1, 1)));
            Assert.False(line.Contains(new Point2D(2, 2)) || group.Contains(new Point2D(2, 2)));
            Assert.Equal(new[] { new Point2D(0, 0), new Point2D(1, 1) }, line);
            Assert.Equal(new[] { new Point2D(0, 0), new Point2D(1, 1) }, group);
            // PointList is read-only.
            Assert.Throws<NotSupportedException>(() => line.PointList.Add(new Point2D(3, 3)));
            Assert.Throws<NotSupportedException>(() => group.PointList.Add(new Point2D(3, 3)));
            // A null point list throws.
            Assert.Throws<ArgumentNullException>(() => new Grid2DAlignment(Grid2DAlignmentType.Horizontal, null));
        }

        [Fact]
        public void CollectionHelpersAddJoinAndGenerate()
        {
            var d = new Dictionary<string, int> { { "a", 1 } };
            // AddOrUpdate overwrites an existing key's value and adds a missing key. AddUnique
            // adds only a missing key and reports whether it did, so "a" keeps 2.
            d.AddOrUpdate("a", 2);
            d.AddOrUpdate("c", 9);
            Assert.False(d.AddUnique("a", 3));
            Assert.True(d.AddUnique("b", 4));
            Assert.Equal(new Dictionary<string, int> { { "a", 2 }, { "b", 4 }, { "c", 9 } }, d);

            Assert.True(new List<int>().IsEmpty());
            Assert.False(new List<int> { 1 }.IsEmpty());
            // A null item is written as null.
            Assert.Equal("1, null, 2", new List<object> { 1, null, 2 }.ItemListToString(", "));
            Assert.Equal("[1,2]", new List<int> { 1, 2 }.ItemListToString(",", "[", "]"));
            // Prefix and suffix are written even around an empty list.
            Assert.Equal("[]", new List<int>().ItemListToString(",", "[", "]"));
            Assert.Equal("", new List<int>().ItemListToString(","));

            Assert.Equal(new[] { 7 }, IEnumerableExtensions.ToArray(new HashSet<int> { 7 }));
            Assert.Equal(new[] { 7 }, IEnumerableExtensions.ToList(new HashSet<int> { 7 }));

            Assert.Equal(new[] { "x", "x", "x" }, ListGenerator.Repeat("x", 3));
            // The ranges stop before the end value, so 6 and 1 are left out.
            Assert.Equal(new[] { 0, 2, 4 }, ListGenerator.IntegerRange(0, 6, 2));
            Assert.Equal(new[] { 0f, 0.25f, 0.5f, 0.75f }, ListGenerator.FloatRange(0, 1, 0.25f));
        }

        private class Handler
        {
            public void OnHit() { }
            public virtual void V() { }
        }

        private static void StaticH() { }

        [Fact]
        public void DelegatesDescribeTheirSubscribers()
        {
            Action handlers = new Handler().OnHit;
            handlers += StaticH;
            handlers += new Handler().V;
            // Each subscriber is described by access, then static or virtual, then the method, and
            // the descriptions are joined with the separator. The instance methods carry their
            // class name Handler; the static one does not.
            Assert.Equal("public Handler.OnHit | private static StaticH | public virtual Handler.V", handlers.GetInvocationListToString(" | "));
            // GetTargetMethodSignature leaves out the class name that GetTargetSignature writes.
            Assert.Equal("public OnHit", ((Action)new Handler().OnHit).GetTargetMethodSignature());
            Assert.Equal("public virtual Handler.V", ((Action)new Handler().V).GetTargetSignature());
        }

        private enum Fruit { Apple, Pear, Plum }
        private enum Small : byte { S, M }

        [Fact]
        public void EnumValuesAndLinkedConstants()
        {
            // Values come in declaration order, and a byte-backed enum works too; a type that is
            // not an enum throws ArgumentException.
            Assert.Equal(3, EnumUtil.ValueCount<Fruit>());
            Assert.Equal("Apple Pear Plum", string.Join(" ", EnumUtil.Values<Fruit>()));
            var seen = new List<Fruit>();
            EnumUtil.ForEach<Fruit>(seen.Add);
            Assert.Equal("Apple Pear Plum", string.Join(" ", seen));
            Assert.Equal("S M", string.Join(" ", EnumUtil.Values<Small>()));
            Assert.Throws<ArgumentException>(() => EnumUtil.ValueCount<int>());
            Assert.Throws<ArgumentException>(() => EnumUtil.Values<int>());
        }

        private class Dumped
        {
            public int a = 3;
            private float b = 1.5f;
            public string s = "hi";
            public object n = null;
            public List<int> l = new List<int> { 1 };
            public long big = 4;
        }

        [Fact]
        public void ObjectsDumpTheirFieldsAndBytesDecode()
        {
            // Dump writes one line per field, private ones included: access, type, name and value.
            // Floats get three decimals and f, strings are quoted, null is written as null and
            // longs get L. Primitive types use their C# keyword and other types their full name,
            // and every line ends with a new line.
            Assert.Equal(string.Join(Environment.NewLine, "public int a = 3", "private float b = 1.500f", "public string s = \"hi\"",
                "public System.Object n = null", "public System.Collections.Generic.List`1[System.Int32] l = []", "public long big = 4L", ""),
                new Dumped().Dump());

            Assert.Equal("hi", new byte[] { 0x68, 0x69 }.ConvertToString(StringExtensions.EncodingTypes.UTF8));
            Assert.Equal("hi", new byte[] { 0x68, 0x69 }.ConvertToString(StringExtensions.EncodingTypes.ASCII));
            // UTF16 reads the low byte first, so 0x68 then 0 gives h; it is also what
            // ConvertToString uses with no argument.
            Assert.Equal("hi", new byte[] { 0x68, 0, 0x69, 0 }.ConvertToString(StringExtensions.EncodingTypes.UTF16));
            Assert.Equal("hi", new byte[] { 0x68, 0, 0x69, 0 }.ConvertToString());
            // An encoding value outside the enum throws InvalidOperationException.
            Assert.Throws<InvalidOperationException>(() => new byte[0].ConvertToString((StringExtensions.EncodingTypes)9));
        }

        [Fact]
        public void StatisticsOverSequences()
        {
            // For these eight values the mean is 40 / 8 = 5, and the squared deviations sum to 9 +
            // 1 + 1 + 1 + 0 + 0 + 4 + 16 = 32. The population deviation is therefore √(32 / 8) =
            // 2. The mode is 4, which occurs three times.
            int[] values = { 2, 4, 4, 4, 5, 5, 7, 9 };
            Assert.Equal(9, values.Maximum());
            Assert.Equal(2, values.Minimum());
            Assert.Equal(4, values.Mode());
            Assert.Equal(5f, values.Mean());
            Assert.Equal(2f, values.StandardDeviation());
            Assert.Equal(40, StatisticsExtensions.Sum(values));
            // The maximum of all-negative values is −1, not 0.
            Assert.Equal(-1, new[] { -3, -1, -2 }.Maximum());
            Assert.Equal(1.5f, new[] { 1, 2 }.Mean());
            // An empty sequence has a NaN mean.
            Assert.True(float.IsNaN(new int[0].Mean()));
            // Two values of 2e9 sum past int's range, so a mean of 2e9 shows that the sum is not
            // kept in an int.
            Assert.Equal(2e9f, new[] { 2000000000, 2000000000 }.Mean());

            float[] floats = { 1, 2, 3, 4 };
            Assert.Equal(2.5f, floats.Mean());
            // Deviations 2.25 + 0.25 + 0.25 + 2.25 = 5; divided by 4 that is 1.25, and √1.25 ≈
            // 1.118034.
            Assert.Equal(1.118034f, floats.StandardDeviation(), 5);
            Assert.Equal(10f, StatisticsExtensions.Sum(floats));
            // 2⁴⁰ + 1 = 1099511627777, summed in long.
            Assert.Equal(1099511627777L, StatisticsExtensions.Sum(new[] { 1L << 40, 1L }));
            Assert.Equal(0.75, StatisticsExtensions.Sum(new[] { 0.5, 0.25 }));
            // A null sequence throws.
            Assert.Throws<ArgumentNullException>(() => StatisticsExtensions.Sum((IEnumerable<int>)null));
        }

        [Fact]
        public void TuplesCompareByValue()
        {
            var t = new Tuple2(1, "a");
            // Tuples compare and hash by their items, not by reference.
            Assert.True(t == new Tuple2(1, "a"));
            Assert.True(t.Equals(new Tuple2(1, "a")));
            Assert.Equal(t.GetHashCode(), new Tuple2(1, "a").GetHashCode());
            Assert.True(t != new Tuple2(1, "b"));
            Assert.Equal("(1, a)", t.ToString());
            Assert.Equal(2, t.Size);
            // Null items compare equal and print as nothing.
            Assert.True(new Tuple2(1, null) == new Tuple2(1, null));
            Assert.Equal("(1, )", new Tuple2(1, null).ToString());
            // == with a null tuple returns a result rather than throwing.
            Assert.True((Tuple2)null == null);
            Assert.False(t == null);
            string unpacked = null;
            // Unpack hands the items to the delegate in order.
            t.Unpack((x, y) => unpacked = x + y);
            Assert.Equal("1a", unpacked);

            var three = new Extensions.Tuple.Tuple<int, int, int>(1, 2, 3);
            Assert.False(three == new Extensions.Tuple.Tuple<int, int, int>(1, 2, 4));
            Assert.True(three == new Extensions.Tuple.Tuple<int, int, int>(1, 2, 3));
            Assert.Equal(3, three.Size);
            var four = new Extensions.Tuple.Tuple<int, int, int, int>(1, 2, 3, 4);
            Assert.Equal("(1, 2, 3, 4)", four.ToString());
            Assert.True(four.Equals(new Extensions.Tuple.Tuple<int, int, int, int>(1, 2, 3, 4)));
            int sum = 0;
            four.Unpack((a, b, c, d) => sum = a + b + c + d);
            Assert.Equal(10, sum);
        }

        [Fact]
        public void RandomLongsAndWeightedPicks()
        {
            var random = new System.Random(1);
            // The upper bound is exclusive: (5, 8) gives 5 to 7 and (3) gives 0 to 2. Equal bounds
            // give that value, and a reversed pair throws.
            for (int i = 0; i < 1000; i++) Assert.InRange(random.NextLong(5, 8), 5, 7);
            for (int i = 0; i < 100; i++) Assert.InRange(random.NextLong(3), 0, 2);
            Assert.Equal(3, random.NextLong(3, 3));
            Assert.Throws<ArgumentOutOfRangeException>(() => random.NextLong(8, 5));

            var list = new RandomList<string>(42);
            Assert.Null(list.NextItem);
            list.Add("a", 1);
            list.Add("b", 3);
            // An item of weight 0 is not added, so the count is 2 and the total is 1 + 3 = 4.
            list.Add("z", 0);
            Assert.Equal(2, list.Count);
            Assert.Equal(4f, list.TotalWeight);
            int a = 0;
            for (int i = 0; i < 4000; i++) if (list.NextItem == "a") a++;
            // "a" holds 1 of the total weight of 4, so it should come up in about 0.25 of 4000
            // draws; the range allows ±0.05.
            Assert.InRange(a / 4000f, 0.2f, 0.3f);
            Assert.True(list.Remove("a"));
            Assert.False(list.Contains("a"));
            // Removing "a" takes its weight out of the total and leaves only "b" to draw.
            Assert.Equal(3f, list.TotalWeight);
            Assert.Equal("b", list.NextItem);
            list.Clear();
            Assert.Equal(0, list.Count);
        }

        [Fact]
        public void RectsDivideOffsetScaleAndResize()
        {
            var r = new Rect(0, 0, 100, 10);
            // Four equal strips of 100 / 4 = 25, the last at x 75.
            Rect[] quarters = r.DivideHorizontal(4);
            Assert.Equal(4, quarters.Length);
            Near(new Rect(75, 0, 25, 10), quarters[3]);
            Rect[] halves = new Rect(0, 0, 10, 100).DivideVertical(2);
            Near(new Rect(0, 50, 10, 50), halves[1]);
            Assert.Throws<ArgumentException>(() => r.DivideHorizontal(0));
            Assert.Throws<ArgumentException>(() => r.DivideVertical(0));
            Near(new Rect(25, 0, 50, 10), r.HorizontalRange(0.25f, 0.75f));
            // The two fractions may come in either order.
            Near(new Rect(25, 0, 50, 10), r.HorizontalRange(0.75f, 0.25f));
            // As fractions of height 10, 0.25 to 0.75 gives y 2.5 and height 5.
            Near(new Rect(0, 2.5f, 100, 5), r.VerticalRange(0.25f, 0.75f));
            Near(new Rect(5, 0, 100, 10), r.OffsetX(5));
            Near(new Rect(0, 5, 100, 10), r.OffsetY(5));
            // OffsetX and OffsetY move the whole rect. OffsetLeft and OffsetTop move one edge and
            // keep the opposite one, so x 5 leaves width 95. OffsetRight and OffsetBottom grow the
            // size.
            Near(new Rect(5, 0, 95, 10), r.OffsetLeft(5));
            Near(new Rect(0, 0, 105, 10), r.OffsetRight(5));
            Near(new Rect(0, 5, 100, 5), r.OffsetTop(5));
            Near(new Rect(0, 0, 100, 15), r.OffsetBottom(5));
            Near(new Rect(0, 0, 200, 20), r.Scale(2));
            Near(new Rect(0, 0, 50, 10), r.ScaleWidth(0.5f));
            // With true the far edge stays: half of width 100 starts at x 50. WithSetWidth(40,
            // true) starts at 100 − 40 = 60, and WithSetHeight(4, true) at 10 − 4 = 6.
            Near(new Rect(50, 0, 50, 10), r.ScaleWidth(0.5f, true));
            Near(new Rect(0, 5, 100, 5), r.ScaleHeight(0.5f, true));
            Near(new Rect(0, 0, 40, 10), r.WithSetWidth(40));
            Near(new Rect(60, 0, 40, 10), r.WithSetWidth(40, true));
            Near(new Rect(0, 6, 100, 4), r.WithSetHeight(4, true));
            // Expand and Shrink move every edge by the amount, so each size changes by twice that
            // amount.
            Near(new Rect(-1, -1, 102, 12), r.Expand(1));
            Near(new Rect(1, 1, 98, 8), r.Shrink(1));
        }

        [Fact]
        public void VectorsClampRotateProjectAndSwizzle()
        {
            // Atan2 takes y over x, so straight up is π/2.
            Assert.Equal(Mathf.PI / 2, new Vector2(0, 1).Atan2(), 5);
            Near(new Vector2(3, 0), new Vector2(5, -2).ClampComponents(0, 3));
            // The bounds may be given in either order.
            Near(new Vector2(3, 0), new Vector2(5, -2).ClampComponents(3, 0));
            Assert.Equal(new Vector3(3, 0, 1), new Vector3(5, -2, 1).ClampComponents(0, 3));
            // Rotate works in degrees, counterclockwise.
            Near(new Vector2(0, 1), new Vector2(1, 0).Rotate(90));
            // (2, 1) lies (1, 0) from the pivot (1, 1); turned 90° that offset is (0, 1), so the
            // point lands at (1, 2).
            Near(new Vector2(1, 2), new Vector2(2, 1).RotateAround(90, new Vector2(1, 1)));
            Near(new Vector2(0, -1), new Vector2(1, 0).Rotate90CW());
            Near(new Vector2(0, 1), new Vector2(1, 0).Rotate90CCW());
            // Perpendicular turns counterclockwise, like Rotate90CCW.
            Near(new Vector2(0, 1), new Vector2(1, 0).Perpendicular());
            // Projection depends only on the target's direction: onto (2, 0) the x part 3 remains,
            // and RejectTo keeps the rest.
            Near(new Vector2(3, 0), new Vector2(3, 4).ProjectTo(new Vector2(2, 0)));
            Near(new Vector2(0, 4), new Vector2(3, 4).RejectTo(new Vector2(2, 0)));
            Assert.Equal(new Vector3(0, 4, 0), new Vector3(3, 4, 5).ProjectTo(new Vector3(0, 2, 0)));
            Assert.Equal(new Vector3(3, 0, 5), new Vector3(3, 4, 5).RejectTo(new Vector3(0, 2, 0)));
            Assert.Equal(new Vector4(0, 0, 0, 4), new Vector4(1, 2, 3, 4).ProjectTo(new Vector4(0, 0, 0, 1)));
            Assert.Equal(new Vector4(1, 2, 3, 0), new Vector4(1, 2, 3, 4).RejectTo(new Vector4(0, 0, 0, 1)));
            // Only longer vectors are shortened: (3, 4) has length 5 and becomes (0.6, 0.8), while
            // (0.3, 0.4), of length 0.5, stays.
            Near(new Vector2(0.6f, 0.8f), new Vector2(3, 4).ClampMagnitude(1));
            Near(new Vector2(0.3f, 0.4f), new Vector2(0.3f, 0.4f).ClampMagnitude(1));
            Assert.Equal(new Vector3(0, 0.6f, 0.8f), new Vector3(0, 3, 4).ClampMagnitude(1));
            var v = new Vector3(1, 2, 3);
            Assert.Equal(new Vector2(1, 2), v.XY());
            Assert.Equal(new Vector2(1, 3), v.XZ());
            Assert.Equal(new Vector2(2, 3), v.YZ());
        }

        [Fact]
        public void TreesBuildWalkAndRebuildFromReturnMarkedLists()
        {
            var root = new TreeNode<string>("root");
            TreeNode<string> a = root.AddChild("A");
            TreeNode<string> c = a.AddChild("C");
            TreeNode<string> b = root.AddChild("B");
            var walk = new List<string>();
            // Enumeration is depth-first, each node before its children, with children in the
            // order they were added.
            foreach (TreeNode<string> node in root) walk.Add(node.Item);
            Assert.Equal(new[] { "root", "A", "C", "B" }, walk);
            Assert.Equal(walk, ((List<TreeNode<string>>)root.ConvertToList()).ConvertAll(n => n.Item));
            // Level counts from 0 at the root. Parent gives the parent's item, and ParentNode
            // gives the node itself.
            Assert.Equal(2, c.Level);
            Assert.Equal("A", c.Parent);
            Assert.Same(a, c.ParentNode);
            Assert.True(root.IsRoot && b.IsLeaf && !a.IsLeaf && !a.IsRoot);
            Assert.Equal(new[] { "A", "B" }, root.Children);
            Assert.Equal("TreeNode<String>: root", root.ToString());
            TreeNodeList<string> marked = root.ConvertToListWithReturnNodes();
            // Each null marks a climb of one level: after C, two nulls go back through A to root,
            // then B is followed by one null back to root.
            Assert.Equal(new[] { "root", "A", "C", null, null, "B", null }, new List<TreeNode<string>>(marked.NodeList).ConvertAll(n => n?.Item));
            // The list rebuilds the tree, also once Unity has stored it.
            foreach (TreeNodeList<string> stored in new[] { marked, JsonUtility.FromJson<TreeNodeList<string>>(JsonUtility.ToJson(marked)) })
            {
                TreeNode<string> back = stored.ConvertToTree();
                Assert.Equal(new[] { "A", "B" }, back.Children);
                Assert.Equal(new[] { "C" }, back.ChildrenNodes[0].Children);
            }
            a.RemoveChildren();
            Assert.True(a.IsLeaf);

            // root{A, B}: one return after each leaf climbs back to root.
            TreeNodeList<string> list = root.ConvertToListWithReturnNodes();
            // The list is root, A, null, B, null, so the returns sit at indexes 2 and 4.
            Assert.True(list.IsReturnNode(2) && list.IsReturnNode(4));
            TreeNode<string> rebuilt = list.ConvertToTree();
            Assert.Equal("root", rebuilt.Item);
            Assert.Equal(new[] { "A", "B" }, rebuilt.Children);
            Assert.True(rebuilt.ChildrenNodes[0].IsLeaf && rebuilt.ChildrenNodes[1].IsLeaf);
            // An empty list rebuilds to null.
            Assert.Null(new TreeNodeList<string>().ConvertToTree());
        }

        [Fact]
        public void ShapingFunctionsRemapZeroToOne()
        {
            Assert.Equal(0.736068f, ShapingFunction.QuadraticBezier(0.25f, 0.75f, 0.5f), 5);
            Assert.Equal(0.30059522f, ShapingFunction.QuadraticBezier(0.5f, 0.5f, 0.3f), 5);
            Assert.Equal(0.12916f, ShapingFunction.CubicBezier(0.42f, 0, 0.58f, 1, 0.25f), 4);
            // Ease-in and ease-out reach their ends, where dx/dt is 0.
            Assert.Equal(new[] { 1f, 0f, 1f }, new[] { ShapingFunction.CubicBezier(0.42f, 0, 1, 1, 1), ShapingFunction.CubicBezier(0, 0, 0.58f, 1, 0),
                ShapingFunction.CubicBezier(0.14f, 0.1f, 1, 0.5f, 1) });
            // The curve passes through (0.2, 0.4), so x 0.2 gives 0.4.
            Assert.Equal(0.4f, ShapingFunction.CubicBezierThroughTwoPoints(0.2f, 0.4f, 0.6f, 0.8f, 0.2f), 4);

            // The values fit 1 − √(1 − x²) ≈ 0.13397 and √(1 − (1 − x)²) = √0.75 ≈ 0.86603 at x
            // 0.5.
            Assert.Equal(0.13397f, ShapingFunction.CircularEaseIn(0.5f), 4);
            Assert.Equal(0.86603f, ShapingFunction.CircularEaseOut(0.5f), 4);
            Assert.Equal(0.5f, ShapingFunction.CosineApproximation(0.5f), 5);
            // With the seat at (0.5, 0.5), the values fit 0.5 − 0.5 × 0.5³ = 0.4375 below the seat
            // and 0.5 + 0.5 × 0.5³ = 0.5625 above it. The odd polynomial with exponent argument 1
            // gives the same 0.4375.
            Assert.Equal(0.4375f, ShapingFunction.DoubleCubicSeat(0.5f, 0.5f, 0.25f), 5);
            Assert.Equal(0.5625f, ShapingFunction.DoubleCubicSeat(0.5f, 0.5f, 0.75f), 5);
            Assert.Equal(0.34375f, ShapingFunction.DoubleCubicSeatWithLinearBlend(0.5f, 0.5f, 0.25f), 5);
            Assert.Equal(0.4375f, ShapingFunction.DoubleOddPolynomialSeat(0.5f, 0.5f, 1, 0.25f), 5);
            // The values fit (2x)ⁿ / 2 below 0.5 and 1 − |2(x − 1)|ⁿ / 2 above it. With n 2, 0.75
            // gives 1 − 0.125 = 0.875 and 0.25 gives 0.125; with n 3, 0.75 gives 1 − 0.0625 =
            // 0.9375.
            Assert.Equal(0.875f, ShapingFunction.DoublePolynomialSigmoid(2, 0.75f), 5);
            Assert.Equal(0.9375f, ShapingFunction.DoublePolynomialSigmoid(3, 0.75f), 5);
            Assert.Equal(0.125f, ShapingFunction.DoublePolynomialSigmoid(2, 0.25f), 5);
            // Through (0.5, 0.25), x 0.25 gives 0.25² = 0.0625; the second case expects exactly 1,
            // the top of the range.
            Assert.Equal(0.0625f, ShapingFunction.QuadraticThroughGivenPoint(0.5f, 0.25f, 0.25f), 5);
            Assert.Equal(1f, ShapingFunction.QuadraticThroughGivenPoint(0.1f, 0.9f, 0.556f), 5);
        }
    }
}
