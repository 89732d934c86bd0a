/*
 * One decoration with its ID, integer type, slot, index and price; used both singly and in lists.
 */
namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class DecorationData
    {
        public string DecorationID { get; set; }
        public int Type { get; set; }
        public int Slot { get; set; }
        public int Index { get; set; }
        public int Price { get; set; }
    }
}
