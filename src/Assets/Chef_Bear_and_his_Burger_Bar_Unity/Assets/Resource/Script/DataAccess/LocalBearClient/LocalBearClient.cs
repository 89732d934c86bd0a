/*
 * Saves, loads and deletes one JSON file per model type with Json.NET. Read and Write catch
 * exceptions, log the message and return null or false; Delete has no catch, so file errors reach
 * the caller.
 */
using System;
using System.IO;
using Newtonsoft.Json;
using UnityEngine;

namespace Assets.Resource.Common.Script.DataAccess.LocalBearClient
{
    //本機存檔: 每個資料模型存成 persistentDataPath/LocalBearClient/<型別名稱>.json
    public static class LocalBearClient
    {
        /// <summary>
        /// T is inferred from the argument's static type, which alone picks the file; the
        /// argument's value is never read.
        /// </summary>
        public static T Read<T>(T template) where T : class
        {
            string path = GetFilePath<T>();
            if (!File.Exists(path))
            {
                // A missing file and invalid JSON both yield null, so callers cannot tell them
                // apart.
                return null;
            }
            try
            {
                return JsonConvert.DeserializeObject<T>(File.ReadAllText(path));
            }
            catch (Exception e)
            {
                Debug.Log(e.Message);
                return null;
            }
        }

        public static bool Write<T>(T data) where T : class
        {
            try
            {
                string path = GetFilePath<T>();
                // Creates the folder on the first write; does nothing when it already exists.
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                File.WriteAllText(path, JsonConvert.SerializeObject(data));
                return true;
            }
            catch (Exception e)
            {
                Debug.Log(e.Message);
                return false;
            }
        }

        public static void Delete<T>(T template) where T : class
        {
            string path = GetFilePath<T>();
            if (File.Exists(path))
            {
                File.Delete(path);
            }
        }

        //以型別名稱為鍵, LocalBearClientDataModel.LocalBearClientLoginData 與 LocalBearClientLoginData 共用同一個檔案
        private static string GetFilePath<T>()
        {
            return Path.Combine(Application.persistentDataPath, "LocalBearClient", typeof(T).Name + ".json");
        }
    }
}
