/*
 * Returns decorations split into two lists, outer and inner, both of DecorationData.
 */
using System.Collections.Generic;

namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class GetAllDecorationDataResponse : BearClientResponse
    {
        public GetAllDecorationDataResponse()
        {
        }
        public List<DecorationData> OuterDecorations { get; set; }
        public List<DecorationData> InnerDecorations { get; set; }
    }
}
