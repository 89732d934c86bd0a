/*
 * Carries no fields; the constructor points Path at GetPlayerAchievementList.
 */
namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class GetPlayerAchievementListRequest : BearClientRequest
    {
        public GetPlayerAchievementListRequest()
        {
            Path = "/Authenticate/GetPlayerAchievementList";
        }
    }
}
