/*
 * Has no body fields, so only the path /Authenticate/AddMiniGamePlayTimesByVitaminB is set and an
 * empty JSON object is sent.
 */
namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
	public class AddMiniGamePlayTimesByVitaminBRequest : BearClientRequest
	{
		public AddMiniGamePlayTimesByVitaminBRequest()
		{
			Path = "/Authenticate/AddMiniGamePlayTimesByVitaminB";
		}
	}
}
