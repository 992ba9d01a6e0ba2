namespace Extensions.Tuple
{
    /// <summary>
    /// A fixed-size group of items.
    /// </summary>
    public interface ITuple
    {
        int Size { get; }
    }
}
