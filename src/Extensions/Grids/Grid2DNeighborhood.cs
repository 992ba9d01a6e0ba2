namespace Extensions.Grids {

  /// <summary>
  /// Which cells count as neighbours: the four sharing an edge, or all eight around.
  /// </summary>
  public enum Grid2DNeighborhood {
    VonNeumann,
    Moore
  }
}
