/*
 * Carries no fields; the constructor points Path at GetLearnedData.
 */
namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class GetLearnedDataRequest : BearClientRequest
    {
        public GetLearnedDataRequest()
        {
            Path = "/Authenticate/GetLearnedData";
        }
    }
}
