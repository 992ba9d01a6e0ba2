namespace Extensions.Grids {

  /// <summary>
  /// The line a Grid2DAlignment runs along.
  /// </summary>
  public enum Grid2DAlignmentType {
    Horizontal,
    Vertical,
    Diagonal,
    AntiDiagonal
  }
}
