/*
 * Holds an immutable grid cell whose equality, hash and text all come from x and y, so it can key
 * hash sets and dictionaries.
 */
using System;

namespace Extensions.Grids {

  /// <summary>
  /// A cell of a 2D grid, compared by its coordinates.
  /// </summary>
  [Serializable]
  public struct Point2D : IEquatable<Point2D> {

    public readonly int x;
    public readonly int y;

    public Point2D(int x, int y) {
      this.x = x;
      this.y = y;
    }

    public bool Equals(Point2D other) {
      return x == other.x && y == other.y;
    }

    public override bool Equals(object obj) {
      return obj is Point2D && Equals((Point2D)obj);
    }

    public override int GetHashCode() {
      // For (1, 2) this gives 397 ^ 2 = 399.
      return x * 397 ^ y;
    }

    public override string ToString() {
      return "(" + x + ", " + y + ")";
    }
  }
}
