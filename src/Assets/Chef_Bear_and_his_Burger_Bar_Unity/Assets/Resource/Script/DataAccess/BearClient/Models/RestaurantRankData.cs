/*
 * One ranking row: rank, headshot and nickname strings, like and food counts, and a score.
 */
namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class RestaurantRankData
    {
        public int Rank { get; set; }
        public string Headshot { get; set; }
        public string Nickname { get; set; }
        public int LikeCount { get; set; }
        public int MakeFoodCount { get; set; }
        public int Score { get; set; }
    }
}
