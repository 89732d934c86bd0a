/*
 * Base for the response models. IsSuccess and ErrorMessage are filled from the JSON of each reply.
 */
namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    //基礎封包
    public class BearClientResponse
    {
        public enum SpecErrorMessage
        {
            NoLogin
        }
        public bool IsSuccess { get; set; }
        public string ErrorMessage { get; set; }
    }
}
