/*
 * Sends database requests to a remote HTTP API and turns its JSON replies into counts, strings or
 * typed lists. Every public Execute, GetString, GetResult and GetDecryptData overload goes through
 * POST, which picks the endpoint by SqlEvent, posts the body and parses the reply envelope. POST
 * rewrites the shared Res field on every call, and the overloads taking a ResponseMessage copy it
 * out afterwards, so that copy reflects only the latest request. WebClient.UploadString is
 * synchronous, so each call blocks until the server answers.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Net;
using System.Text;
using UniLinq;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SQLDAO : MonoBehaviour
{
	// Connection URl
	private static readonly string ApiPath = Environment.GetEnvironmentVariable("CHEFBEAR_SQLAPI") ?? "http://api.service.example";
	private string GetResultPath = ApiPath + "/Common/GetResult";
	private string GetStringPath = ApiPath + "/Common/GetString";
	private string ExecutePath = ApiPath + "/Common/Execute";
	private string GetDecryptDataPath = ApiPath + "/Common/GetDecryptData";

	private static SQLDAO mdao;
	private ResponseMessage Res;
	private int ResponseTimer = 0;

	/// <summary>
	/// Returns the scene's SQLDAO, creating a GameObject named SQLDAO with one attached when none
	/// exists; the scene is searched again on every access.
	/// </summary>
	public static SQLDAO dao
	{
		get
		{
			if (FindObjectOfType<SQLDAO>() == null)
			{
				GameObject obj = new GameObject();
				obj.AddComponent<SQLDAO>();
				obj.name = "SQLDAO";
				mdao = obj.GetComponent<SQLDAO>();
				return mdao;
			}
			else
			{
				mdao = FindObjectOfType<SQLDAO>();
				return mdao;
			}
		}
	}

	void Start()
	{
	}

	void Update()
	{

	}

	/// <summary>
	/// ONLY Use INSERT\UPDATE\DELETE
	/// </summary>
	/// <typeparam name="I"></typeparam>
	/// <param name="Input"></param>
	/// <returns></returns>
	public int Execute<I>(I Input)
	{
		int ret = 0;
		// The server's Message text is parsed as the result; a null from POST (empty reply or
		// failure) converts to an empty string and leaves ret at 0, while a Message of "3" yields
		// 3.
		int.TryParse(Convert.ToString(POST<I, string>(SqlEvent.Execute, Input)), out ret);

		return ret;
	}

	public int Execute<I>(I Input, ref ResponseMessage responseMessage)
	{
		int ret = 0;
		int.TryParse(Convert.ToString(POST<I, string>(SqlEvent.Execute, Input)), out ret);

		// Copies the status written by the POST call just above, so Success and Message can tell a
		// server-side failure apart from a genuine 0.
		responseMessage = Res;
		return ret;
	}

	/// <summary>
	/// ONLY use SELECT TOP 1
	/// </summary>
	/// <typeparam name="I"></typeparam>
	/// <param name="Input"></param>
	/// <returns></returns>
	public string GetString<I>(I Input)
	{
		return Convert.ToString(POST<I, string>(SqlEvent.GetString, Input));
	}

	public string GetString<I>(I Input, ref ResponseMessage responseMessage)
	{
		string ret = Convert.ToString(POST<I, string>(SqlEvent.GetString, Input));

		responseMessage = Res;
		return ret;
	}


	/// <summary>
	/// ONLY use SELECT
	/// </summary>
	/// <typeparam name="I"></typeparam>
	/// <typeparam name="O"></typeparam>
	/// <param name="Input"></param>
	/// <returns></returns>
	public List<O> GetResult<I, O>(I Input) where O : class
	{
		List<O> ret = new List<O>();
		// Yields null rather than an empty list when the reply is empty or reports failure,
		// because POST then returns null.
		return POST<I, O>(SqlEvent.GetResult, Input) as List<O>;
	}

	public List<O> GetResult<I, O>(I Input, ref ResponseMessage responseMessage) where O : class
	{
		List<O> ret = new List<O>();
		ret = POST<I, O>(SqlEvent.GetResult, Input) as List<O>;

		responseMessage = Res;
		return ret;
	}


	public string GetDecryptData(string Input)
	{
		// Sent as form text rather than the JSON wrapper used by the other calls.
		return Convert.ToString(POST<string, string>(SqlEvent.GetDecryptData, Input, HTTPContentType.Text));
	}

	public string GetDecryptData(string Input, ref ResponseMessage responseMessage)
	{
		string ret = Convert.ToString(POST<string, string>(SqlEvent.GetDecryptData, Input, HTTPContentType.Text));

		responseMessage = Res;
		return ret;
	}

	/// <summary>
	/// Builds the body for the chosen content type, posts it to the SqlEvent's endpoint, and reads
	/// Response.Success and Response.Message, plus Response.Cache for GetResult and GetString, from
	/// the JSON reply. HTTP errors thrown by UploadString are not caught here and reach the caller.
	/// </summary>
	private object POST<I, O>(SqlEvent sqlEvent, I Input, HTTPContentType psotDataContent = HTTPContentType.Json) where O : class
	{
		// Reset first so a status from an earlier call never carries into this one.
		Res = new ResponseMessage();
		string PostData = string.Empty;
		string DownloadString = string.Empty;
		JObject DataContent = new JObject();
		using (WebClient client = new WebClient())
		{
			client.Encoding = Encoding.UTF8;
			switch (psotDataContent)
			{
				case HTTPContentType.Json:
					client.Headers.Add(HttpRequestHeader.ContentType, "application/json");
					// The input is serialized with its DataBase property added, passed through
					// DataSecurity.EncryptString and wrapped as the InputData property of a JSON
					// object.
					DataContent.Add("InputData", DataSecurity.EncryptString(JsonSerialize(Input)));
					PostData = DataContent.ToString();
					break;
				case HTTPContentType.Text:
					client.Headers.Add(HttpRequestHeader.ContentType, "application/x-www-form-urlencoded");
					// Form body whose single value has an empty key, so the URL-escaped input is
					// everything after the "=".
					PostData = string.Format("={0}", WWW.EscapeURL(Convert.ToString(Input)));
					break;
				default:
					break;
			}

			switch (sqlEvent)
			{
				case SqlEvent.GetResult:
					DownloadString = client.UploadString(GetResultPath, "POST", PostData);
					break;
				case SqlEvent.GetString:
					DownloadString = client.UploadString(GetStringPath, "POST", PostData);
					break;
				case SqlEvent.Execute:
					DownloadString = client.UploadString(ExecutePath, "POST", PostData);
					break;
				case SqlEvent.GetDecryptData:
					DownloadString = client.UploadString(GetDecryptDataPath, "POST", PostData);
					break;
				default:
					break;
			}

			object ret = null;
			// An empty reply skips parsing, leaving ret null and Res at its defaults.
			if (!string.IsNullOrEmpty(DownloadString))
			{
				JObject ResponseMessage = JsonConvert.DeserializeObject<JObject>(DownloadString);
				bool Success = bool.Parse(ResponseMessage["Response"]["Success"].ToString());
				string RescMsg = string.Empty;
				if (Success)
				{
					switch (sqlEvent)
					{
						case SqlEvent.GetResult:
							// Rows are read from Response.Message.Table and deserialized into
							// List<O>.
							ret = JsonConvert.DeserializeObject<List<O>>(Convert.ToString(ResponseMessage["Response"]["Message"]["Table"]));
							Res.Cache = bool.Parse(ResponseMessage["Response"]["Cache"].ToString());
							break;
						case SqlEvent.GetString:
							ret = ResponseMessage["Response"]["Message"].ToString();
							Res.Cache = bool.Parse(ResponseMessage["Response"]["Cache"].ToString());
							break;
						case SqlEvent.Execute:
							ret = ResponseMessage["Response"]["Message"].ToString();
							break;
						case SqlEvent.GetDecryptData:
							ret = ResponseMessage["Response"]["Message"].ToString();
							break;
						default:
							break;
					}
				}
				else
				{
					// On failure the server's message is kept in Res.Message and ret stays null;
					// on success Res.Message is left empty.
					RescMsg = ResponseMessage["Response"]["Message"].ToString();
				}
				Res.Success = Success;
				Res.Message = RescMsg;
			}
			return ret;
		}
	}

	/// <summary>
	/// Serializes Input to a JSON object and adds a DataBase property chosen from its ProcName
	/// value: the account, login and SQLite-version procedures map to one name, the three try-key
	/// procedures to another, and anything else to the default. Input must serialize to a JSON
	/// object, since JObject.Parse throws otherwise; with no ProcName property DataBase stays
	/// empty.
	/// </summary>
	public string JsonSerialize<I>(I Input)
	{
		string DB = string.Empty;
		JObject JsonData = JObject.Parse(JsonConvert.SerializeObject(Input));
		foreach (var item in JsonData.AsJEnumerable())
		{
			JProperty item1 = (JProperty)item;
			if (item1.Name == "ProcName")
			{
				switch (Convert.ToString(item1.Value))
				{
					case "CheckAccount":
					case "InsertMemberData":
					case "InsertFaceBookData":
					case "Login":

					case "GetChefBearSQLiteVersion":
					case "GetChefSQLiteMD5":
						DB = "SoltaNex";
						break;

					case "inserttrykey":
					case "gettrykey":
					case "gettrykeycount":
						DB = "NorrirelSIT";
						break;

					default:
						DB = "ChefBear";
						break;
				}
			}
		}
		JsonData.Add("DataBase", DB);
		return JsonData.ToString();
	}
}
