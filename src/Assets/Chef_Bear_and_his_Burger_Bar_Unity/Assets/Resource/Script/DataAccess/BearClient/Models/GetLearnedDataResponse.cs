/*
 * LearnedIDList holds LearnedData objects, not bare ID values as its name suggests.
 */
using System.Collections.Generic;

namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class GetLearnedDataResponse : BearClientResponse
    {
        public GetLearnedDataResponse()
        {
        }
        public List<LearnedData> LearnedIDList { get; set; }
    }
}
