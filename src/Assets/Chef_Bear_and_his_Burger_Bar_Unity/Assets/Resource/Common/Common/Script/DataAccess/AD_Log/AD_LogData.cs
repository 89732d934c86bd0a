/*
 * A plain record of one ad exposure, holding a member ID string, an ad ID string and a time.
 */
using System;

namespace Assets.Resource.Common.Script.DataAccess.AD_Log
{
    /// <summary>
    /// 廣告曝光紀錄
    /// </summary>
    public class AD_LogData
    {
        public string MemberID { get; set; }

        public string AD_ID { get; set; }

        public DateTime Time { get; set; }
    }
}
