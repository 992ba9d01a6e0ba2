namespace WelbeVo
{
    /// <summary>
    /// A setup step that PriledexUnit runs once, on its Awake.
    /// </summary>
    public interface IPriledexUnitInitializer
    {
        void Initialize();
    }
}
