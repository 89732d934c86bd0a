/*
 * Returns every assistant entry as a list of AssistantData.
 */
using System.Collections.Generic;

namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class GetAssistantDataResponse : BearClientResponse
    {
        public GetAssistantDataResponse()
        {
        }
        public List<AssistantData> AssistantList { get; set; }
    }
}
