/*
 * Player settings with a dictionary that starts empty, so a fresh instance needs no null check.
 */
using System.Collections.Generic;

namespace Assets.Resource.Common.Script.DataAccess.LocalBearClientDataModel
{
    //本機玩家設定
    public class LocalBearClientPlayerPrefs
    {
        public Dictionary<CountryCategory, bool> CountryKitchenwareInitDic { get; set; } = new Dictionary<CountryCategory, bool>();
    }
}
