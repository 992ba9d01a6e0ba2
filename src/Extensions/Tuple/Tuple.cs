/*
 * Immutable generic containers hold two, three or four values and compare them by value. Each
 * class stores its items in readonly fields that only the constructor sets, exposes them through
 * read-only properties and reports a fixed Size. Equals(object), the typed Equals and != all route
 * through the == operator, which compares items pairwise with Object.Equals. GetHashCode mixes the
 * item hashes so that tuples equal under == hash alike. Unpack hands the items to a callback in
 * constructor order.
 */
using System;

namespace Extensions.Tuple
{

    [Serializable]
    public sealed class Tuple<T1, T2> : ITuple
    {
        /// <summary>
        /// The fields never change after construction, so the tuple's hash stays stable while it is
        /// used as a dictionary key, unless an item is a mutable object whose own hash changes.
        /// </summary>
        readonly T1 item1;
        readonly T2 item2;

        public Tuple(T1 item1, T2 item2)
        {
            this.item1 = item1;
            this.item2 = item2;
        }
        public T1 Item1 { get { return item1; } }
        public T2 Item2 { get { return item2; } }

        /// <summary>
        /// A constant equal to the number of items this class holds; the larger classes return 3
        /// and 4.
        /// </summary>
        public int Size { get { return 2; } }

        #region equality operators
        public override bool Equals(object other)
        {
            if (other == null) return false;

            // The as cast gives null for any other type, including a tuple with different type
            // arguments, so a Tuple<object, object> holding 1 and 2 never equals a Tuple<int, int>
            // holding 1 and 2.
            Tuple<T1, T2> t = other as Tuple<T1, T2>;
            if (t != null)
            {
                // Both operands have the tuple's static type here, so this binds to the overloaded
                // == below and not to reference comparison.
                return this == t;
            }
            else return false;
        }

        public override int GetHashCode()
        {
            // Seed 17 and multiplier 23 fold the items in order, so swapped items usually hash
            // differently; for items hashing to 1 and 2 the result is 17*23+1 = 392, then 392*23+2
            // = 9018.
            int hash = 17;
            // A null item adds 0 instead of calling GetHashCode on null.
            hash = hash * 23 + ((object)item1 == null ? 0 : item1.GetHashCode());
            hash = hash * 23 + ((object)item2 == null ? 0 : item2.GetHashCode());
            return hash;
        }

        public override string ToString()
        {
            // Items are formatted with their own ToString, so a tuple of 1 and "a" prints as (1,
            // a), and a null item prints as nothing.
            return String.Format("({0}, {1})", item1, item2);
        }

        public bool Equals(Tuple<T1, T2> other)
        {
            return this == other;
        }

        public static bool operator ==(Tuple<T1, T2> a, Tuple<T1, T2> b)
        {
            // If both are null, or both are same instance, return true.
            if (global::System.Object.ReferenceEquals(a, null))
            {
                return global::System.Object.ReferenceEquals(b, null);
            }
            if (global::System.Object.ReferenceEquals(b, null)) return false;

            // For a value-type item the null comparison is always false, so these lines only act
            // for reference types; the opposite case, with b's item null and a's not, is left to
            // Object.Equals below.
            if (a.item1 == null && b.item1 != null) return false;
            if (a.item2 == null && b.item2 != null) return false;

            // Object.Equals returns true for two nulls, false when only one side is null, and
            // otherwise calls the left item's Equals; && stops at the first item that differs.
            return global::System.Object.Equals(a.item1, b.item1) && global::System.Object.Equals(a.item2, b.item2);
        }

        public static bool operator !=(Tuple<T1, T2> a, Tuple<T1, T2> b)
        {
            return !(a == b);
        }
        #endregion

        /// <summary>
        /// Invoking a null delegate throws NullReferenceException, and any exception from the
        /// callback reaches the caller.
        /// </summary>
        public void Unpack(Action<T1, T2> unpackerDelegate)
        {
            unpackerDelegate(item1, item2);
        }
    }

    [Serializable]
    public sealed class Tuple<T1, T2, T3> : ITuple
    {
        readonly T1 item1;
        readonly T2 item2;
        readonly T3 item3;

        public Tuple(T1 item1, T2 item2, T3 item3)
        {
            this.item1 = item1;
            this.item2 = item2;
            this.item3 = item3;
        }

        public T1 Item1 { get { return item1; } }
        public T2 Item2 { get { return item2; } }
        public T3 Item3 { get { return item3; } }

        public int Size { get { return 3; } }

        #region equality operators
        public override bool Equals(object other)
        {
            if (other == null) return false;

            // The exact-type rule is the same as for the pair, so a pair never equals a triple.
            Tuple<T1, T2, T3> t = other as Tuple<T1, T2, T3>;
            if (t != null)
            {
                return this == t;
            }
            else return false;
        }

        public override int GetHashCode()
        {
            int hash = 17;
            // Hashing follows the pair's scheme with one more step per item.
            hash = hash * 23 + ((object)item1 == null ? 0 : item1.GetHashCode());
            hash = hash * 23 + ((object)item2 == null ? 0 : item2.GetHashCode());
            hash = hash * 23 + ((object)item3 == null ? 0 : item3.GetHashCode());
            return hash;
        }

        public override string ToString()
        {
            return String.Format("({0}, {1}, {2})", item1, item2, item3);
        }

        public bool Equals(Tuple<T1, T2, T3> other)
        {
            return this == other;
        }

        public static bool operator ==(Tuple<T1, T2, T3> a, Tuple<T1, T2, T3> b)
        {
            // If both are null, or both are same instance, return true.
            if (global::System.Object.ReferenceEquals(a, null))
            {
                return global::System.Object.ReferenceEquals(b, null);
            }
            if (global::System.Object.ReferenceEquals(b, null)) return false;

            if (a.item1 == null && b.item1 != null) return false;
            if (a.item2 == null && b.item2 != null) return false;
            if (a.item3 == null && b.item3 != null) return false;

            // Items are compared left to right, and a mismatch in item1 skips the calls for item2
            // and item3.
            return global::System.Object.Equals(a.item1, b.item1) && global::System.Object.Equals(a.item2, b.item2) && global::System.Object.Equals(a.item3, b.item3);
        }

        public static bool operator !=(Tuple<T1, T2, T3> a, Tuple<T1, T2, T3> b)
        {
            return !(a == b);
        }
        #endregion

        public void Unpack(Action<T1, T2, T3> unpackerDelegate)
        {
            unpackerDelegate(item1, item2, item3);
        }
    }

    [Serializable]
    public sealed class Tuple<T1, T2, T3, T4> : ITuple
    {
        readonly T1 item1;
        readonly T2 item2;
        readonly T3 item3;
        readonly T4 item4;

        public Tuple(T1 item1, T2 item2, T3 item3, T4 item4)
        {
            this.item1 = item1;
            this.item2 = item2;
            this.item3 = item3;
            this.item4 = item4;
        }

        public T1 Item1 { get { return item1; } }
        public T2 Item2 { get { return item2; } }
        public T3 Item3 { get { return item3; } }
        public T4 Item4 { get { return item4; } }

        public int Size { get { return 4; } }

        #region equality operators
        public override bool Equals(object other)
        {
            if (other == null) return false;

            Tuple<T1, T2, T3, T4> t = other as Tuple<T1, T2, T3, T4>;
            if (t != null)
            {
                return this == t;
            }
            else return false;
        }

        /// <summary>
        /// With all four items null, every step adds 0, so the hash is 17*23^4 = 4757297.
        /// </summary>
        public override int GetHashCode()
        {
            int hash = 17;
            hash = hash * 23 + ((object)item1 == null ? 0 : item1.GetHashCode());
            hash = hash * 23 + ((object)item2 == null ? 0 : item2.GetHashCode());
            hash = hash * 23 + ((object)item3 == null ? 0 : item3.GetHashCode());
            hash = hash * 23 + ((object)item4 == null ? 0 : item4.GetHashCode());
            return hash;
        }

        public override string ToString()
        {
            // The array binds to the params object[] parameter, so each element fills one
            // placeholder; a null item fills it with nothing.
            return String.Format("({0}, {1}, {2}, {3})", new object[] { item1, item2, item3, item4 });
        }

        public bool Equals(Tuple<T1, T2, T3, T4> other)
        {
            return this == other;
        }

        public static bool operator ==(Tuple<T1, T2, T3, T4> a, Tuple<T1, T2, T3, T4> b)
        {
            // If both are null, or both are same instance, return true.
            if (global::System.Object.ReferenceEquals(a, null))
            {
                return global::System.Object.ReferenceEquals(b, null);
            }
            if (global::System.Object.ReferenceEquals(b, null)) return false;

            // These early exits work as in the pair, one per item.
            if (a.item1 == null && b.item1 != null) return false;
            if (a.item2 == null && b.item2 != null) return false;
            if (a.item3 == null && b.item3 != null) return false;
            if (a.item4 == null && b.item4 != null) return false;

            return global::System.Object.Equals(a.item1, b.item1) && global::System.Object.Equals(a.item2, b.item2) && global::System.Object.Equals(a.item3, b.item3) && global::System.Object.Equals(a.item4, b.item4);
        }

        public static bool operator !=(Tuple<T1, T2, T3, T4> a, Tuple<T1, T2, T3, T4> b)
        {
            return !(a == b);
        }
        #endregion

        /// <summary>
        /// The callback gets the four items in the order the constructor took them.
        /// </summary>
        public void Unpack(Action<T1, T2, T3, T4> unpackerDelegate)
        {
            unpackerDelegate(item1, item2, item3, item4);
        }
    }
}
