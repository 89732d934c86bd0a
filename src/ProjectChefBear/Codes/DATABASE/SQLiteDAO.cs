/*
 * Runs SQL against a local SQLite file under the persistent data path, using scripts held in
 * SQLiteScript.Init and SQLiteScript.Runtime and fetched from the remote API through SQLDAO. Awake
 * creates or upgrades the file: a new file is filled by InitSqliteScript, while an existing one
 * reloads its scripts from its own ServiceConfig table if needed and reruns setup when the
 * server's version differs from the local one. Execute, GetString and GetResult each open a
 * connection, run the shared CommandString with parameters built by reflection, and close the
 * connection. Because CommandString is shared state, a caller passing an input without ProcName
 * must set it first.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using Mono.Data.Sqlite;
using UniLinq;
using UnityEngine;

[RequireComponent(typeof(SQLDAO))]
public class SQLiteDAO : MonoBehaviour
{
	private static string ConnectionString = string.Empty;
	private static string AppDBPath = string.Empty;
	private static SQLiteDAO mdao;
	/// <summary>
	/// Command text for the next query; GetSqlParameter overwrites it from SQLiteScript.Runtime
	/// whenever the input has a ProcName property.
	/// </summary>
	private string CommandString = string.Empty;
	private string Password = string.Empty;

	private ResponseMessage res = new ResponseMessage();

	public static SQLiteDAO sqlitedao
	{
		get
		{
			if (FindObjectOfType<SQLiteDAO>() == null)
			{
				GameObject obj = new GameObject();
				obj.AddComponent<SQLiteDAO>();
				obj.name = "SQLiteDAO";
				mdao = obj.GetComponent<SQLiteDAO>();
				return mdao;
			}
			else
			{
				mdao = FindObjectOfType<SQLiteDAO>();
				return mdao;
			}
		}
	}

	void Awake()
	{
		ConnectionString = string.Format("URI=file:{0}/ChefBear.db", Application.persistentDataPath);
		AppDBPath = string.Format("{0}/ChefBear.db", Application.persistentDataPath);
		if (!File.Exists(AppDBPath))
		{
			// Opening the connection creates the empty database file.
			using (SqliteConnection conn = new SqliteConnection(ConnectionString))
			{
				conn.Open();
			}

			//建立表格
			InitSqliteScript();
			// Deleting the file when either required script is missing makes the next Awake treat
			// the database as new and retry setup.
			if (!SQLiteScript.Init.ContainsKey("CreateSQLiteConfig") || !SQLiteScript.Runtime.ContainsKey("DeleteSQLiteConfigTable"))
				File.Delete(AppDBPath);
		}
		else
		{
			// GetString below looks up GetVersion in SQLiteScript.Runtime, so empty tables are
			// refilled from the local ServiceConfig table first.
			if (SQLiteScript.Init.Count.Equals(0) | SQLiteScript.Runtime.Count.Equals(0))
				DebugInit();

			string LatestVersion = SQLDAO.dao.GetString(new BaseData() { ProcName = "GetChefBearSQLiteVersion" });
			string CurrKey = GetString(new BaseData() { ProcName = "GetVersion" });
			// A version mismatch refetches the scripts, rebuilds the local tables and stores the
			// server's version through UpdateVersion; Trim keeps surrounding whitespace from
			// causing a mismatch.
			if (LatestVersion.Trim() != CurrKey.Trim())
			{
				InitSqliteScript();
				int Result;
				Result = Execute(new UpdateVersionInput() { ProcName = "UpdateVersion", ID = LatestVersion });
			}
		}
	}

	/// <summary>
	/// Lowercase hex MD5 of the database file, 32 characters for the 16-byte hash;
	/// FileMode.OpenOrCreate creates an empty file if none exists.
	/// </summary>
	private string GetLocalSqliteDBMD5()
	{
		using (var fileStream = new FileStream(AppDBPath, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.Read))
		{
			var md5 = new MD5CryptoServiceProvider();
			var retVal = md5.ComputeHash(fileStream);
			fileStream.Close();

			var sb = new StringBuilder();
			for (int i = 0; i < retVal.Length; i++)
			{
				sb.Append(retVal[i].ToString("x2"));
			}
			return sb.ToString();
		}
	}

	/// <summary>
	/// Reloads both script tables from the local ServiceConfig table; the input has no properties,
	/// so the preset CommandString runs with no parameters. The tables are replaced only when rows
	/// come back, rows whose Service is neither Init nor Runtime are ignored, and a repeated
	/// trimmed Name keeps the last value.
	/// </summary>
	private void DebugInit()
	{
		List<SQLiteConfig> obj = new List<SQLiteConfig>();
		CommandString = "Select Service, Name, Value FROM ServiceConfig";
		obj = GetResult<object, SQLiteConfig>(new object());

		if (obj.Count > 0)
		{
			SQLiteScript.Init = new Dictionary<string, string>();
			SQLiteScript.Runtime = new Dictionary<string, string>();
			List<SQLiteConfig> AA = new List<SQLiteConfig>();
			AA = obj.Where(A => A.Service.Trim().Equals("Init")).ToList<SQLiteConfig>();
			foreach (SQLiteConfig ele in AA)
			{
				SQLiteScript.Init[ele.Name.Trim()] = ele.Value.Trim();
			}

			AA = obj.Where(A => A.Service.Trim().Equals("Runtime")).ToList<SQLiteConfig>();
			foreach (SQLiteConfig ele in AA)
			{
				SQLiteScript.Runtime[ele.Name.Trim()] = ele.Value.Trim();
			}
		}
	}

	/// <summary>
	/// 初始化SQLite脚本
	/// </summary>
	private void InitSqliteScript()
	{
		List<SQLiteConfig> obj = new List<SQLiteConfig>();

		//  1. 初始化配置脚本 || 已经配置
		obj = SQLDAO.dao.GetResult<BaseData, SQLiteConfig>(new BaseData()
		{
			ProcName = "GetSQLiteConfigInit"
		}, ref res);

		// A failed fetch leaves the table as it was; on success each trimmed Name adds or
		// overwrites an entry, so entries the server did not return remain.
		if (res.Success)
		{
			foreach (SQLiteConfig ele in obj)
			{
				SQLiteScript.Init[ele.Name.Trim()] = ele.Value.Trim();
			}
		}

		//  2. 初始化执行脚本 || 已经配置
		obj = new List<SQLiteConfig>();
		obj = SQLDAO.dao.GetResult<BaseData, SQLiteConfig>(new BaseData()
		{
			ProcName = "GetSQLiteConfigRuntime"
		}, ref res);

		if (res.Success)
		{
			foreach (SQLiteConfig ele in obj)
			{
				SQLiteScript.Runtime[ele.Name.Trim()] = ele.Value.Trim();
			}
		}

		// Steps 3 and 4 run these two scripts by name, so without them nothing is written locally.
		if (!SQLiteScript.Init.ContainsKey("CreateSQLiteConfig") || !SQLiteScript.Runtime.ContainsKey("DeleteSQLiteConfigTable"))
			return;

		//  3. 初始化配置数据库
		CommandString = SQLiteScript.Init["CreateSQLiteConfig"];
		Execute(new object());

		//  4. 初始化执行配置数据库
		CommandString = SQLiteScript.Runtime["DeleteSQLiteConfigTable"];
		Execute(new object());

		int iResult;
		//  4.1 初始化语法脚本配置
		foreach (var element in SQLiteScript.Init)
		{
			// Each pair is inserted through the InsertSQLiteConfig runtime script; ProcName only
			// selects the command and is not bound, while Service, Name and Value become
			// parameters.
			SQLiteConfigInput configInput = new SQLiteConfigInput();
			configInput.ProcName = "InsertSQLiteConfig";
			configInput.Service = "Init";
			configInput.Name = element.Key;
			configInput.Value = element.Value;

			iResult = Execute(configInput);
		}

		//  4.2 初始化执行脚本配置
		foreach (var element in SQLiteScript.Runtime)
		{
			SQLiteConfigInput configInput = new SQLiteConfigInput();
			configInput.ProcName = "InsertSQLiteConfig";
			configInput.Service = "Runtime";
			configInput.Name = element.Key;
			configInput.Value = element.Value;

			int upResult = Execute(configInput);
		}

		//  5. 初始化数据库
		foreach (var element in SQLiteScript.Init)
		{
			// Each Init script runs as raw SQL with no parameters, CreateSQLiteConfig included, in
			// the dictionary's enumeration order.
			CommandString = element.Value;
			int upResult = Execute(new object());
		}
	}

	/// <summary>
	/// ONLY Use INSERT\UPDATE\DELETE
	/// </summary>
	/// <typeparam name="I"></typeparam>
	/// <param name="Input"></param>
	/// <returns></returns>
	public int Execute<I>(I Input)
	{
		// Returns ExecuteNonQuery's count of affected rows.
		int iResult;
		using (var conn = new SqliteConnection(ConnectionString))
		{
			conn.Open();

			var SqlParams = new List<SqliteParameter>();
			GetSqlParameter(Input, ref SqlParams);

			using (var SqlActionCommand = new SqliteCommand(CommandString, conn))
			{
				SqlActionCommand.Parameters.AddRange(SqlParams.ToArray());
				iResult = SqlActionCommand.ExecuteNonQuery();
			}
		}
		return iResult;
	}

	/// <summary>
	/// ONLY use SELECT TOP 1
	/// </summary>
	/// <typeparam name="I"></typeparam>
	/// <param name="Input"></param>
	/// <returns></returns>
	public string GetString<I>(I Input)
	{
		string resultString = string.Empty;
		using (var conn = new SqliteConnection(ConnectionString))
		{
			conn.Open();

			var SqlParams = new List<SqliteParameter>();
			GetSqlParameter(Input, ref SqlParams);

			using (var SqlActionCommand = new SqliteCommand(CommandString, conn))
			{
				SqlActionCommand.Parameters.AddRange(SqlParams.ToArray());
				// Convert.ToString turns a missing first cell, null or DBNull, into an empty
				// string.
				resultString = Convert.ToString(SqlActionCommand.ExecuteScalar());
			}
		}
		return resultString;
	}

	/// <summary>
	/// 執行SELECT語法  結果轉換為物件
	/// </summary>
	/// <typeparam name="I">輸入參數物件</typeparam>
	/// <typeparam name="O">結果物件</typeparam>
	/// <param name="Input">輸入參數</param>
	/// <returns>結果物件集合</returns>

	public List<O> GetResult<I, O>(I Input) where O : class, new()
	{
		List<O> resultList = new List<O>();
		using (var conn = new SqliteConnection(ConnectionString))
		{
			conn.Open();

			var SqlParams = new List<SqliteParameter>();
			GetSqlParameter(Input, ref SqlParams);

			using (var SqlActionCommand = new SqliteCommand(CommandString, conn))
			{
				SqlActionCommand.Parameters.AddRange(SqlParams.ToArray());
				// Each row is mapped by Coupling; a query with no rows gives an empty list, not
				// null.
				SqliteDataReader dr = SqlActionCommand.ExecuteReader();

				while (dr.Read())
				{
					if (dr.HasRows)
					{
						O result = new O();
						result = Coupling<O>(dr);
						resultList.Add(result);
					}
				}
				dr.Close();
			}
		}
		return resultList;
	}

	/// <summary>
	/// 根據輸入物件 串成SqlParameterList
	/// </summary>
	/// <typeparam name="I">輸入參數物件</typeparam>
	/// <param name="Input">輸入參數物件</param>
	/// <param name="sqliteParamList">SqlParameterList</param>
	private void GetSqlParameter<I>(I Input, ref List<SqliteParameter> sqliteParamList)
	{
		// Reads the public properties of the static type I, not of the runtime object, so an input
		// passed as object contributes nothing. ProcName selects the command from
		// SQLiteScript.Runtime, and an unknown name throws KeyNotFoundException; every other
		// property becomes a parameter named after it.
		PropertyInfo[] Info = typeof(I).GetProperties();
		foreach (var ele in Info)
		{
			object obj = ele.GetGetMethod().Invoke(Input, null);
			if (ele.Name.Equals("ProcName"))
			{
				CommandString = SQLiteScript.Runtime[Convert.ToString(obj).Trim()];
			}
			else 
			{
				sqliteParamList.Add(new SqliteParameter() { ParameterName = ele.Name, Value = obj });
			}
		}
	}

	/// <summary>
	/// 把讀取的資料表資料  轉換為物件clas
	/// </summary>
	/// <typeparam name="O">結果集物件</typeparam>
	/// <param name="dr">讀取資料</param>
	/// <returns></returns>
	private O Coupling<O>(SqliteDataReader dr) where O : class
	{
		// Columns are matched to properties by exact name; unmatched columns are skipped, and
		// properties of types other than int, float, bool and string keep their defaults.
		Type t = typeof(O);
		O result = Activator.CreateInstance<O>();

		for (int i = 0; i < dr.FieldCount; i++)
		{
			var nProperty = t.GetProperty(dr.GetName(i));
			if (nProperty == null)
			{
				continue;
			}

			// Values pass through their string form, so a NULL cell becomes "" and makes int.Parse
			// or float.Parse throw, and a bool column must hold "True" or "False" text rather than
			// 1 or 0.
			if (nProperty.PropertyType == typeof(int))
				nProperty.SetValue(result, int.Parse(Convert.ToString(dr.GetValue(i))), null);

			if (nProperty.PropertyType == typeof(float))
				nProperty.SetValue(result, float.Parse(Convert.ToString(dr.GetValue(i))), null);

			if (nProperty.PropertyType == typeof(bool))
				nProperty.SetValue(result, bool.Parse(Convert.ToString(dr.GetValue(i))), null);

			if (nProperty.PropertyType == typeof(string))
				nProperty.SetValue(result, Convert.ToString(dr.GetValue(i)), null);
		}

		return result;
	}
}
