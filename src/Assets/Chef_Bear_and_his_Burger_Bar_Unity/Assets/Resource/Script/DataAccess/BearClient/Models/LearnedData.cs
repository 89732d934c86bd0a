/*
 * Wraps a single int LearnedID, the same key InsertLearnedDataRequest sends.
 */
namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class LearnedData
    {
        public int LearnedID { get; set; }
    }
}
