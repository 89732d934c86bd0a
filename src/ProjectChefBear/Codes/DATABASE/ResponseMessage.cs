/// <summary>
/// SQL API 的回應狀態
/// </summary>
public class ResponseMessage
{
	public bool Success { get; set; }

	public string Message { get; set; }

	public bool Cache { get; set; }
}
