/*
 * Base for the request models. BearClient.POST reads Path and TimeOut, and both are kept out of
 * the JSON body.
 */
using Newtonsoft.Json;

namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    //基礎封包
    public class BearClientRequest
    {
        [JsonIgnore]
        public string Path { get; set; }
        [JsonIgnore]
        //5000 = 5s
        public int TimeOut = 30000; 
    }
}
