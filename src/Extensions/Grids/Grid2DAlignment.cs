using System;
using System.Collections;
using System.Collections.Generic;

namespace Extensions.Grids {

  public class Grid2DAlignment : IEnumerable<Point2D> {

    readonly Grid2DAlignmentType type;
    readonly List<Point2D> pointList;

    public Grid2DAlignment(Grid2DAlignmentType type, IEnumerable<Point2D> pointList) {

      this.type = type;
      // Copies the sequence, so later changes to the caller's collection never reach this
      // alignment. Order and duplicates are kept, and a null sequence throws.
      this.pointList = new List<Point2D>(pointList);

    }

    public Grid2DAlignmentType Type {
      get {
        return this.type;
      }
    }

    /// <summary>
    /// The number of points in this Grid2DAlignment.
    /// </summary>
    public int Length {
      get {
        return this.pointList.Count;
      }
    }

    /// <summary>
    /// The points in this Grid2DAlignment.
    /// </summary>
    public IList<Point2D> PointList {
      get {
        // Writes through this read-only wrapper throw NotSupportedException.
        return this.pointList.AsReadOnly();
      }
    }

    /// <summary>
    /// Determines whether a Point2D is included in this object.
    /// </summary>
    public bool Contains(Point2D point) {

      // Linear search, so cost grows with Length.
      return this.pointList.Contains(point);

    }

    public IEnumerator<Point2D> GetEnumerator() {

      return this.pointList.GetEnumerator();

    }

    IEnumerator IEnumerable.GetEnumerator() {

      return this.pointList.GetEnumerator();

    }

  }

}
