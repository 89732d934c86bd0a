/*
 * A field-less request whose constructor sets Path to GetPlayerAchievementConditionData.
 */
namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class GetPlayerAchievementConditionDataRequest : BearClientRequest
    {
        public GetPlayerAchievementConditionDataRequest()
        {
            Path = "/Authenticate/GetPlayerAchievementConditionData";
        }
    }
}
