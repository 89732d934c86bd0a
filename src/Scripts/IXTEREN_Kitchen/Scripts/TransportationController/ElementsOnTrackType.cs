/*
 * Gift_Stacker, valued zero, is the only kind of track object.
 */
namespace Assets.Resource.MainMenu
{
    /// <summary>
    /// 軌道(道路、天空)上出現的物件種類
    /// </summary>
    public enum ElementsOnTrackType
    {
        Gift_Stacker
    }
}
