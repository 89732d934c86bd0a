/*
 * Reply to AddAssistantExp, carrying only the base success flag and error message.
 */
namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
	public class AddAssistantExpResponse : BearClientResponse
	{
		public AddAssistantExpResponse()
		{
		}
	}
}
