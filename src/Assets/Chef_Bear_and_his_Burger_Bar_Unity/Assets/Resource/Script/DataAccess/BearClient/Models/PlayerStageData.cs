/*
 * A stage number paired with its star count.
 */
namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class PlayerStageData
    {
        public int Stage { get; set; }
        public int Star { get; set; }
    }
}
