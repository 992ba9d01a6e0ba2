/*
 * Maps each of the eight compass values of Grid2DDirection to its reverse, or to the direction a
 * fixed number of 45-degree steps around the compass, as extension methods so calls read like
 * direction.CW90(). Each method is a self-contained switch with no shared state, so calls can be
 * chained in any order. For example, CW45 applied twice to North gives NorthEast and then East,
 * the same as CW90(North). A value outside the eight listed cases falls to a default branch that
 * throws ArgumentException.
 */
using System;

namespace Extensions.Grids {

  /// <summary>
  /// The rotations undo each other in pairs: CW45 undoes CCW45 and CW90 undoes CCW90 for all eight
  /// directions. For example, CCW45(North) is NorthWest and CW45(NorthWest) is North again.
  /// </summary>
  public static class Grid2DDirectionExtensions {

    ///<summary>
    /// Returns the Grid2DDirection of the opposite direction.
    ///</summary>
    public static Grid2DDirection Opposite(this Grid2DDirection direction) {

      // Opposite is its own inverse and matches two CW90 steps: North goes to East, then South.
      switch (direction) {
        case Grid2DDirection.NorthWest:
          return Grid2DDirection.SouthEast;

        case Grid2DDirection.North:
          return Grid2DDirection.South;

        case Grid2DDirection.NorthEast:
          return Grid2DDirection.SouthWest;

        case Grid2DDirection.West:
          return Grid2DDirection.East;

        case Grid2DDirection.East:
          return Grid2DDirection.West;

        case Grid2DDirection.SouthWest:
          return Grid2DDirection.NorthEast;

        case Grid2DDirection.South:
          return Grid2DDirection.North;

        case Grid2DDirection.SouthEast:
          return Grid2DDirection.NorthWest;

        // Reached by any value that matches none of the eight cases, such as an integer cast to
        // Grid2DDirection; the exception carries no message or parameter name.
        default:
          throw new ArgumentException();
      }

    }

    /// <summary>
    /// Returns the Grid2DDirection of the direction rotated 45 degrees counterclockwise.
    /// </summary>
    public static Grid2DDirection CCW45(this Grid2DDirection direction) {

      // Each case moves one compass point counterclockwise, so eight calls return to the starting
      // direction.
      switch (direction) {
        case Grid2DDirection.NorthWest:
          return Grid2DDirection.West;

        case Grid2DDirection.North:
          return Grid2DDirection.NorthWest;

        case Grid2DDirection.NorthEast:
          return Grid2DDirection.North;

        case Grid2DDirection.West:
          return Grid2DDirection.SouthWest;

        case Grid2DDirection.East:
          return Grid2DDirection.NorthEast;

        case Grid2DDirection.SouthWest:
          return Grid2DDirection.South;

        case Grid2DDirection.South:
          return Grid2DDirection.SouthEast;

        case Grid2DDirection.SouthEast:
          return Grid2DDirection.East;

        default:
          throw new ArgumentException();
      }

    }

    /// <summary>
    /// Returns the Grid2DDirection of the direction rotated 45 degrees clockwise.
    /// </summary>
    public static Grid2DDirection CW45(this Grid2DDirection direction) {

      // Each case moves one compass point clockwise, mirroring the CCW45 table case for case.
      switch (direction) {
        case Grid2DDirection.NorthWest:
          return Grid2DDirection.North;

        case Grid2DDirection.North:
          return Grid2DDirection.NorthEast;

        case Grid2DDirection.NorthEast:
          return Grid2DDirection.East;

        case Grid2DDirection.West:
          return Grid2DDirection.NorthWest;

        case Grid2DDirection.East:
          return Grid2DDirection.SouthEast;

        case Grid2DDirection.SouthWest:
          return Grid2DDirection.West;

        case Grid2DDirection.South:
          return Grid2DDirection.SouthWest;

        case Grid2DDirection.SouthEast:
          return Grid2DDirection.South;

        default:
          throw new ArgumentException();
      }

    }

    /// <summary>
    /// Returns the Grid2DDirection of the direction rotated 90 degrees counterclockwise.
    /// </summary>
    public static Grid2DDirection CCW90(this Grid2DDirection direction) {

      // Matches two CCW45 steps: North goes to NorthWest, then West.
      switch (direction) {
        case Grid2DDirection.NorthWest:
          return Grid2DDirection.SouthWest;

        case Grid2DDirection.North:
          return Grid2DDirection.West;

        case Grid2DDirection.NorthEast:
          return Grid2DDirection.NorthWest;

        case Grid2DDirection.West:
          return Grid2DDirection.South;

        case Grid2DDirection.East:
          return Grid2DDirection.North;

        case Grid2DDirection.SouthWest:
          return Grid2DDirection.SouthEast;

        case Grid2DDirection.South:
          return Grid2DDirection.East;

        case Grid2DDirection.SouthEast:
          return Grid2DDirection.NorthEast;

        default:
          throw new ArgumentException();
      }

    }

    /// <summary>
    /// Returns the Grid2DDirection of the direction rotated 90 degrees clockwise.
    /// </summary>
    public static Grid2DDirection CW90(this Grid2DDirection direction) {

      // Four calls bring a direction back to itself: North, East, South, West, North.
      switch (direction) {
        case Grid2DDirection.NorthWest:
          return Grid2DDirection.NorthEast;

        case Grid2DDirection.North:
          return Grid2DDirection.East;

        case Grid2DDirection.NorthEast:
          return Grid2DDirection.SouthEast;

        case Grid2DDirection.West:
          return Grid2DDirection.North;

        case Grid2DDirection.East:
          return Grid2DDirection.South;

        case Grid2DDirection.SouthWest:
          return Grid2DDirection.NorthWest;

        case Grid2DDirection.South:
          return Grid2DDirection.West;

        case Grid2DDirection.SouthEast:
          return Grid2DDirection.SouthWest;

        // Like the other methods, an unknown value throws here rather than being returned
        // unchanged.
        default:
          throw new ArgumentException();
      }

    }

  }

}
