/*
 * Reward states; WaitReceive is 0, Received 1 and NoReward 2 by declaration order.
 */
namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public enum RestaurantRankRewardStatus
    {
        WaitReceive,
        Received,
        NoReward
    }
}
