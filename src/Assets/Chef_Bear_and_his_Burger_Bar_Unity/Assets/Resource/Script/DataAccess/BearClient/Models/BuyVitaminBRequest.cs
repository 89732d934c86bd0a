/*
 * Has no body fields, so only the path /Authenticate/BuyVitaminB is set.
 */
namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
	public class BuyVitaminBRequest : BearClientRequest
	{
		public BuyVitaminBRequest()
		{
			Path = "/Authenticate/BuyVitaminB";
		}
	}
}
