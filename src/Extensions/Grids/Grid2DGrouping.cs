using System.Collections;
using System.Collections.Generic;

namespace Extensions.Grids {

  public class Grid2DGrouping : IEnumerable<Point2D> {

    readonly Grid2DNeighborhood neighborhoodType;
    readonly List<Point2D> pointList;

    public Grid2DGrouping(Grid2DNeighborhood neighborhoodType, IEnumerable<Point2D> pointList) {

      this.neighborhoodType = neighborhoodType;
      // Copies the sequence, keeping its order and duplicates. The constructor does not check that
      // the points are connected under neighborhoodType.
      this.pointList = new List<Point2D>(pointList);

    }

    /// <summary>
    /// The Grid2DNeighborhood used to group these Points.
    /// </summary>
    public Grid2DNeighborhood NeighborhoodType {
      get {
        return this.neighborhoodType;
      }
    }

    /// <summary>
    /// The number of points in this Grid2DGrouping.
    /// </summary>
    public int PointCount {
      get {
        return this.pointList.Count;
      }
    }

    /// <summary>
    /// The points in this Grid2DGrouping.
    /// </summary>
    public IList<Point2D> PointList {
      get {
        // Writes through this read-only wrapper throw NotSupportedException.
        return this.pointList.AsReadOnly();
      }
    }

    /// <summary>
    /// Determines whether a Point2D is included in this Grid2DGrouping.
    /// </summary>
    public bool Contains(Point2D point) {

      // Linear search, so cost grows with PointCount.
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
