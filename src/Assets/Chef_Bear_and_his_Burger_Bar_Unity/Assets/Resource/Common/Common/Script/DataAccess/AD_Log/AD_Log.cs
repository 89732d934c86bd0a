/*
 * Sends one ad log record each time the component is enabled. OnEnable starts a coroutine that
 * waits one frame, then builds an AD_LogData from the current player's MemberID, this object's
 * AD_ID and the local time. It serializes that record to JSON and POSTs it to the address in
 * CHEFBEAR_LOGHUB, or a built-in fallback, with a shared-access-signature Authorization header.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Text;
using UnityEngine;
using UnityEngine.Networking;

namespace Assets.Resource.Common.Script.DataAccess.AD_Log
{
    public class AD_Log : MonoBehaviour
    {
        /// <summary>
        /// Must be set before SendLog runs, one frame after enabling, because that is when it is
        /// copied into the record.
        /// </summary>
        public string AD_ID;

        //伺服器網址
        private string Url = Environment.GetEnvironmentVariable("CHEFBEAR_LOGHUB") ?? "https://log-hub.example/log-hub/messages";

        //簽署短自簡
        private string AuthorizationSAS = "SharedAccessSignature YOUR_SHARED_ACCESS_SIGNATURE";

        private void OnEnable()
        {
            StartCoroutine(StartLog());
        }

        IEnumerator StartLog()
        {
            yield return StartCoroutine(SendLog());
        }

        private IEnumerator SendLog()
        {
            yield return null;

            var logData = new AD_LogData();
            logData.MemberID = UnitySingleton<PlayerData>.Instance.MemberID;
            logData.AD_ID = AD_ID;
            logData.Time = DateTime.Now;

            var data = JsonConvert.SerializeObject(logData);

            //產生以EventHub為通道的請求
            var request = new UnityWebRequest(Url, "POST", new DownloadHandlerBuffer(), new UploadHandlerRaw(Encoding.UTF8.GetBytes(data)));

            //寫Content格式
            request.SetRequestHeader("Content-Type", "application/atom+xml;type=entry;charset=utf-8");


            //寫金鑰
            request.SetRequestHeader("Authorization", AuthorizationSAS);

            // The request is sent without waiting for or reading a response.
            request.Send();
        }
    }
}
