namespace Extensions.Grids {

  /// <summary>
  /// The eight directions from a cell to its neighbours.
  /// </summary>
  public enum Grid2DDirection {
    NorthWest,
    North,
    NorthEast,
    West,
    East,
    SouthWest,
    South,
    SouthEast
  }
}
