/*
 * Has no body fields, so only the path /Authenticate/AddMiniGamePlayTimesByWatchAD is set and an
 * empty JSON object is sent.
 */
namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
	public class AddMiniGamePlayTimesByWatchADRequest : BearClientRequest
	{
		public AddMiniGamePlayTimesByWatchADRequest()
		{
			Path = "/Authenticate/AddMiniGamePlayTimesByWatchAD";
		}
	}
}
