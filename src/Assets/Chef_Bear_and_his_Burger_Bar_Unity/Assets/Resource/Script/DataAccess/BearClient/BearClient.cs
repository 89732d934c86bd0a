/*
 * Sends game-server requests as blocking JSON POSTs over one shared cookie-keeping web client. The
 * static constructor installs a certificate check process-wide and creates that client. POST
 * serializes the request, posts it to serverPath plus the request's Path, and deserializes the
 * reply into the response type. POSTAsync wraps POST in a one-item enumerator so coroutines can
 * yield it and read Current. Failures come back as null, after the current scene is reloaded when
 * an exception occurred.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using Newtonsoft.Json;
using Assets.Resource.Common.Script.DataAccess.LocalBearClientDataModel;
using Assets.Resource.Common.Script.DataAccess.LocalBearClient;
using Assets.Resource.Common.Script;

namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class BearClient
    {
        public enum LoginType
        {
            Google,
            FaceBook
        }

        #region Private Params
        static HttpCookieWebClient webClient;
        static RemoteCertificateValidationCallback MyDelegate;
        #endregion


        #region Constructors
        static BearClient()
        {
            if (MyDelegate == null)
                MyDelegate = new RemoteCertificateValidationCallback(MyRemoteCertificateValidationCallback);

            // This sets a process-wide callback, so it governs every ServicePointManager-based
            // connection, not only this client's.
            ServicePointManager.ServerCertificateValidationCallback = MyDelegate;
            // One client serves all calls, so cookies and added headers persist between requests.
            webClient = new HttpCookieWebClient();
        }
        #endregion

        #region Static public Method

        //SSL憑證驗證機制
        public static bool MyRemoteCertificateValidationCallback(System.Object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
        {
            // Accept the certificate only when the platform's own validation reports no errors.
            return sslPolicyErrors == SslPolicyErrors.None;
        }

        public static IEnumerator<O> POSTAsync<I, O>(
            I Input)
            where I : BearClientRequest
            where O : BearClientResponse
        {
            // Nothing is sent until the first MoveNext. That step blocks while the request runs,
            // and the single yielded value is the response or null.
            O output = POST<I, O>(Input);
            yield return output;
        }

        /// <summary>
        /// 基礎連線元件
        /// </summary>
        /// <typeparam name="Output"></typeparam>
        /// <typeparam name="Input"></typeparam>
        /// <param name="Input"></param>
        /// <returns></returns>
        public static O POST<I, O>(
        I Input)
        where I :
        BearClientRequest
        where O :
        BearClientResponse
        {
            try
            {
                webClient.Encoding = Encoding.UTF8;

                webClient.Headers.Add(HttpRequestHeader.ContentType, "application/json");

                //設定timeout時間
                webClient.Timeout = Input.TimeOut;

                //Jsonized
                string SendData = JsonConvert.SerializeObject(Input);

                //送出封包
                string ReceiveData = webClient.UploadString(
                    BearClientConfig.serverPath + Input.Path, "POST", SendData);

                // An empty or null reply body returns null without reloading the scene.
                if (!string.IsNullOrEmpty(ReceiveData))
                {
                    O output = JsonConvert.DeserializeObject<O>(ReceiveData);

                    return JsonConvert.DeserializeObject<O>(ReceiveData);
                }
            }
            catch (Exception e)
            {
                // Any exception from sending or parsing reloads the active scene, after which the
                // method returns null.
                SceneManager.LoadScene(SceneManager.GetActiveScene().name);
                Debug.Log(e.Message);
            }
            return null;
        }
        #endregion
    }
}
