/*
 * An empty class; the achievement list response holds a list of these.
 */
namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class AchievementData
    {
    }
}
