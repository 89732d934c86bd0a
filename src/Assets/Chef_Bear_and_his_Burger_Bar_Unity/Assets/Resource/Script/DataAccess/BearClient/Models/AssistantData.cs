/*
 * One assistant's state from the assistant data response: ID, level, experience and stats. Exp is
 * a long while LVMaxExp is an int, so mind the types when comparing them.
 */
namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class AssistantData
    {
        public string AssistantID { get; set; }
        public int ConfigAssistantExpID { get; set; }
        public int LV { get; set; }
        public string LVName { get; set; }
        public long Exp { get; set; }
        public int LVMaxExp { get; set; }
        public int Active { get; set; }
        public int Energy { get; set; }
        public int StepSpeed { get; set; }
    }
}
