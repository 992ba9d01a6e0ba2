namespace WelbeVo
{
    public interface IStorageAdapter
    {
    }

    /// <summary>
    /// Marks a type as game data a StorageAdapter may save and load.
    /// </summary>
    public interface IStorageData
    {
    }

    public enum StorageAdapterRequestResult
    {
        Success,
        Fail,
        Empty
    }
}
