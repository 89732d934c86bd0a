/*
 * Request recording one learned entry by its int LearnedID, the same key LearnedData holds.
 */
namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class InsertLearnedDataRequest : BearClientRequest
    {
        public InsertLearnedDataRequest()
        {
            Path = "/Authenticate/InsertLearnedData";
        }
        public int LearnedID { get; set; }
    }
}
