/*
 * Empty response with nothing beyond what BearClientResponse provides.
 */
namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class InsertLearnedDataResponse : BearClientResponse
    {
        public InsertLearnedDataResponse()
        {
        }
    }
}
