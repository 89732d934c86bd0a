/*
 * Posts ConfigAssistantExpID and AddExp to /Authenticate/AddAssistantExp.
 */
namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
	public class AddAssistantExpRequest : BearClientRequest
	{
		public AddAssistantExpRequest()
		{
			Path = "/Authenticate/AddAssistantExp";
		}
		public int ConfigAssistantExpID { get; set; }
		public int AddExp { get; set; }
	}
}
