/*
 * Carries no fields; the constructor points Path at GetPlayerBonus.
 */
namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class GetPlayerBonusRequest : BearClientRequest
    {
        public GetPlayerBonusRequest()
        {
            Path = "/Authenticate/GetPlayerBonus";
        }
    }
}
