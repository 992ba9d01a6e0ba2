/*
 * Declares an empty marker interface for achievement adapters.
 */
namespace WelbeVo
{
    public interface IAchievementsAdapter
    {
    }
}
