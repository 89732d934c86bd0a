/*
 * Checks that the installed app version matches the server's, then syncs a local asset folder
 * under persistent data with a server manifest of "path,md5" lines. Start runs on the main thread
 * and then hands off to a worker thread running StartUpdate, which fills ServerResVersion, hashes
 * local files into LocalResVersion to build NeedDownFiles, and downloads each file in turn with
 * WebClient. The worker and the WebClient callbacks share IsFileDownloading, DownloadFailed and
 * FileDownloadingName, and every UI or scene change is queued on UnityMainThreadDispatcher. On
 * success the manifest is saved locally and the Loading scene opens with ChooseCharacter next; on
 * failure UpdateAsset reloads.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Threading;
using System.Net;
using System.IO;
using System;
using UnityEngine.UI;
using System.Security.Cryptography;
using System.Text;
using UnityEngine.SceneManagement;
using UnityEngine.Networking;
using Assets.Resource.Common.Script.DataAccess.BearClient;

public class UpdateAsset : MonoBehaviour
{

    public GameObject ProgressGameObject;
    public UnityEngine.UI.Slider foregroundImage;
    public SpriteRenderer ProgressSprite;
    public GameObject FileNameGameObject;
    public GameObject FileProgresseGameObject;

    private readonly string VERSION_FILE = "version.txt";//本地檔次的文字檔名稱

    private string ResourceSubPath = "/";
    private string VERSION_FILE_PATH;//本地路徑版本路徑
    private string LOCAL_RES_URL;//本地資源的相對路徑

    private string LOCAL_RES_PATH;//本地資源的絕對路徑路徑
    /// <summary>
    /// An environment variable overrides the default; manifest paths are appended directly, so the
    /// value must end with a slash.
    /// </summary>
    private string SERVER_RES_URL = Environment.GetEnvironmentVariable("CHEFBEAR_ASSETS") ?? "https://assets.example/bear-android/";//伺服器資源存放路徑


    private AutoResetEvent notifier;

    /// <summary>
    /// 本地UI文件及版本號
    /// </summary>
    private Dictionary<string, string> LocalResVersion;
    /// <summary>
    /// 服務器UI文件及版本號
    /// </summary>
    private Dictionary<string, string> ServerResVersion;

    /// <summary>
    /// 需要更新的文件清單
    /// </summary>
    private List<string> NeedDownFiles;
    /// <summary>
    /// Divisor for the progress in DownLoadResRecursive, which skips the division when it is zero.
    /// </summary>
    private float TotalNeedDownFiles;
    private bool NeedUpdateLocalVersionFile;//判断是否需要更新本地的版本文件

    private Text progressValue;//进度值
    private Text fileNameText;//檔名
    private Text fileProgressText;//當前檔案的下載率
    private bool DisplayProgressLV;//判断是否显示进度
    /// <summary>
    /// Set in DownloadFile and cleared by Completed on the WebClient callback; DownLoadRes polls
    /// it, and DownloadFile refuses to start while it is set.
    /// </summary>
    private bool IsFileDownloading;
    private string FileDownloadingName;
    private int loadProgress;
    /// <summary>
    /// Once set it stays set for this component's life; DownLoadRes reads it only after every file
    /// has finished.
    /// </summary>
    private bool DownloadFailed;



    private IEnumerator Start()
    {
        Debug.Log("Client Version:" + Application.version);
        UnityWebRequest request = UnityWebRequest.Get(BearClientConfig.serverPath + "/home/ClientVersion");
        yield return request.Send();
        string response = request.downloadHandler.text;
        Debug.Log("Server Version:" + response);
        // The comparison is exact string equality, so any extra character in the server reply
        // sends a release build to the store instead; debug builds always continue.
        if (Application.version.Equals(response) || Debug.isDebugBuild)
        {
            //reset to default value
            VERSION_FILE_PATH = Application.persistentDataPath + ResourceSubPath + "/" + VERSION_FILE;
            LOCAL_RES_URL = "file://" + Application.persistentDataPath + ResourceSubPath;
            // Ends with "/" so manifest paths such as "ui/a.bundle" can be concatenated directly.
            LOCAL_RES_PATH = Application.persistentDataPath + ResourceSubPath;

            LocalResVersion = new Dictionary<string, string>();
            ServerResVersion = new Dictionary<string, string>();
            NeedDownFiles = new List<string>();


            //if progress go object isn't null
            if (ProgressGameObject != null)
            {
                // The Text fields are fetched only here; DisplayProgress checks this flag, so they
                // may stay null when no progress object is assigned.
                DisplayProgressLV = true;
                progressValue = ProgressGameObject.GetComponent<Text>();
                fileNameText = FileNameGameObject.GetComponent<Text>();
                fileProgressText = FileProgresseGameObject.GetComponent<Text>();
            }
            else
            {
                DisplayProgressLV = false;
            }

            // The folder must exist before CompareVersion lists it.
            if (!Directory.Exists(Application.persistentDataPath + ResourceSubPath))
            {
                Directory.CreateDirectory(Application.persistentDataPath + ResourceSubPath);
            }

            string serverVersionContent;
            if (!File.Exists(VERSION_FILE_PATH))
            {
                serverVersionContent = string.Empty;

            }
            else
            {
                serverVersionContent = File.ReadAllText(VERSION_FILE_PATH);
            }

            // Blocking downloads and Thread.Sleep polling run off the main thread so frames keep
            // rendering; Start yields once and ends.
            Thread newThread = new Thread(new ThreadStart(StartUpdate));
            newThread.Start();
            yield return null;
        }
        else
        {
            HintFrame.InstantiateFrame(HintFrameType.Normal, "TM_UpdateApp", "TM_UpdateApp", "TM_OK", null);
            Application.OpenURL("market://details?id=com.OBLEVIA.ChefBear");
        }
    }

    /// <summary>
    /// 檢查更新資源
    /// </summary>
    private void StartUpdate()
    {
        // The order is required: CompareVersion reads ServerResVersion, and DownLoadRes reads the
        // NeedDownFiles that CompareVersion builds.
        DownloadText(VERSION_FILE);
        CompareVersion();
        DownLoadRes();
    }

    #region using web client download file

    /// <summary>
    /// 下載文字
    /// </summary>
    /// <param name="fileName"></param>
    private void DownloadText(string fileName)
    {
        string downloadString = string.Empty;
        using (WebClient wc = new WebClient())
        {
            try
            {
                // Any failure is swallowed, leaving the string empty, so ServerResVersion stays
                // empty, nothing is queued and the update counts as finished.
                downloadString = wc.DownloadString(new Uri(SERVER_RES_URL + fileName));
            }
            catch (Exception)
            {
            }
        }
        ParseVersionFile(downloadString, ServerResVersion);
    }
    /// <summary>
    /// 下載文件
    /// </summary>
    /// <param name="fileName"></param>
    private void DownloadFile(string fileName)
    {
        if (IsFileDownloading)
        {
            return;
        }
        string path = LOCAL_RES_PATH + fileName;
        // The target must resolve inside the resource root; appending the separator stops a
        // sibling such as ".../filesX" from passing the prefix test. An entry like "../x" is
        // skipped without setting IsFileDownloading, so DownLoadRes moves on.
        string root = Path.GetFullPath(LOCAL_RES_PATH);
        if (!root.EndsWith(Path.DirectorySeparatorChar.ToString()))
        {
            root += Path.DirectorySeparatorChar;
        }
        if (!Path.GetFullPath(path).StartsWith(root, StringComparison.Ordinal))
        {
            return;
        }
        FileDownloadingName = fileName;
        // Set before the async call so the polling loop in DownLoadRes waits for this file.
        IsFileDownloading = true;

        if (!Directory.Exists(path))
        {
            // Creates the parent folder of the target file, since manifest paths may contain
            // subfolders.
            Directory.CreateDirectory(Path.GetDirectoryName(path));
        }

        notifier = new AutoResetEvent(false);
        using (WebClient wc = new WebClient())
        {
            wc.DownloadFileCompleted += new System.ComponentModel.AsyncCompletedEventHandler(Completed);
            wc.DownloadProgressChanged += new System.Net.DownloadProgressChangedEventHandler(ProgressChanged);
            try
            {
                wc.DownloadFileAsync(new Uri(SERVER_RES_URL + fileName), path);
            }
            catch (Exception)
            {
            }
        }
    }
    /// <summary>
    /// Runs off the main thread, so the label is built here and only its assignment is queued; it
    /// is applied only while the UpdateAsset scene is active. For example, 512000 of 1024000 bytes
    /// gives "50% (500kb of 1000kb)".
    /// </summary>
    void ProgressChanged(object sender, DownloadProgressChangedEventArgs e)
    {
        int progress = e.ProgressPercentage;


        // This is need because we are using a thread otherwise it would throw an exception
        // because the label couldn't be edited from the thread
        var labelPerc = e.ProgressPercentage + "% (" + e.BytesReceived / 1024f + "kb of " + e.TotalBytesToReceive / 1024f + "kb)";
        Action action = new Action
       (
           () =>
           {
               if (SceneManager.GetActiveScene().name.Equals("UpdateAsset"))
               {
                   fileProgressText.text = labelPerc;
               }
           }
       );
        UnityMainThreadDispatcher.Instance().Enqueue(action);


        var temp = string.Format("{0} MB's / {1} MB's", (e.BytesReceived / 1024d / 1024d).ToString("0.00"), (e.TotalBytesToReceive / 1024d / 1024d).ToString("0.00"));
    }
    void Completed(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
    {
        // The failure is recorded, but the busy flag is cleared either way so the waiting loop
        // continues.
        if (e.Error != null || e.Cancelled)
        {
            DownloadFailed = true;
        }
        IsFileDownloading = false;
   

    }
    /// <summary>
    /// The two actions run in queue order, so NextScene is set before the Loading scene loads.
    /// </summary>
    private void ChangeNextScene()
    {
        UnityMainThreadDispatcher.Instance().Enqueue(new Action(() =>
        {
            Loading.NextScene = "ChooseCharacter";
        }));
        UnityMainThreadDispatcher.Instance().Enqueue(new Action(() =>
        {
            UnityEngine.SceneManagement.SceneManager.LoadScene("Loading");
        }));
    }

    #endregion


    /// <summary>
    /// Takes files from the front of NeedDownFiles one at a time using WWW coroutines. For example,
    /// with a total of 4 and 2 left, (4-2)/4 rounds to 0.5 and shows 50.
    /// </summary>
    private void DownLoadResRecursive()
    {
        if ((NeedDownFiles.Count == 0))
        {
            DisplayProgress(100);
            UpdateLocalVersionFile();
            ChangeNextScene();
            return;
        }
        string file = NeedDownFiles[0];
        NeedDownFiles.RemoveAt(0);
        StartCoroutine(DownLoad(SERVER_RES_URL + file, (WWW w) =>
        {
            ReplaceLocalRes(file, w.bytes);
            if (TotalNeedDownFiles != 0)
            {
                DisplayProgress(Math.Round((TotalNeedDownFiles - NeedDownFiles.Count) / TotalNeedDownFiles, 2) * 100);
            }


            DownLoadResRecursive();
        }));
    }


    /// <summary>
    /// Downloads run one at a time; the percentage shown before each file counts the ones already
    /// started, so 4 files show 0, 25, 50 and 75, then 100 at the end.
    /// </summary>
    private void DownLoadRes()
    {
        float progress = 0;
        foreach (string file in NeedDownFiles)
        {
            while (IsFileDownloading)
            {
                Thread.Sleep(500);
            }
            DownloadFile(file);
            DisplayProgress(Math.Round(progress / NeedDownFiles.Count, 2) * 100);
            progress++;
        }
        while (IsFileDownloading)
        {
            Thread.Sleep(500);
        }
        // Any failed file reloads this scene, which reruns Start and rehashes, so files that
        // already match the manifest are not fetched again.
        if (DownloadFailed)
        {
            UnityMainThreadDispatcher.Instance().Enqueue(new Action(() =>
            {
                SceneManager.LoadScene("UpdateAsset");
            }));
            return;
        }
        UpdateLocalVersionFile();
        DisplayProgress(100);
        ChangeNextScene();
    }


    /// <summary>
    /// Callback type for DownLoad; it receives the finished WWW before that WWW is disposed.
    /// </summary>
    public delegate void HandleFinishDownload(WWW www);



    /// <summary>
    /// 替換本地資源
    /// </summary>
    /// <param name="fileName"></param>
    /// <param name="data"></param>
    private void ReplaceLocalRes(string fileName, byte[] data)
    {
        string path = LOCAL_RES_PATH + fileName;
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        // FileMode.Create truncates an existing file, so the new bytes fully replace the old
        // content.
        FileStream file = new FileStream(LOCAL_RES_PATH + fileName, FileMode.Create, FileAccess.Write);
        file.Write(data, 0, data.Length);
        file.Flush();
        file.Close();
    }

    private IEnumerator Show()
    {
        // Loads a fixed bundle name from the local resource folder and instantiates its main
        // asset.
        WWW asset = new WWW(LOCAL_RES_URL + "Curry.assetBunldes");
        yield return asset;
        AssetBundle bundle = AssetBundle.LoadFromFile(LOCAL_RES_URL + "Curry.assetBunldes");
        GameObject temp = Instantiate(bundle.mainAsset) as GameObject;
        temp.SetActive(true);
    }

    private void readObject()
    {
        AssetBundle bundle = AssetBundle.LoadFromFile(LOCAL_RES_PATH + "Curry.assetBunldes");
        GameObject temp = Instantiate(bundle.mainAsset, new Vector3(0, -0.5f, 0), Quaternion.identity) as GameObject;
        // Unload(false) frees the bundle but keeps the object already instantiated from it.
        bundle.Unload(false);
        temp.SetActive(true);
    }

    /// <summary>
    /// 更新本地版本文件
    /// </summary>
    private void UpdateLocalVersionFile()
    {
        // Writes the server manifest as the new local one, only when something was queued and, in
        // DownLoadRes, only after every download succeeded.
        if (this.NeedUpdateLocalVersionFile)
        {
            StringBuilder stringBuilder = new StringBuilder();
            foreach (KeyValuePair<string, string> kvp in ServerResVersion)
            {
                stringBuilder.Append(kvp.Key).Append(",").Append(kvp.Value).Append("\n");
            }

            FileStream file = new FileStream(LOCAL_RES_PATH + VERSION_FILE, FileMode.Create);
            {
                byte[] data = System.Text.Encoding.UTF8.GetBytes(stringBuilder.ToString());
                file.Write(data, 0, data.Length);
                file.Flush();
                file.Close();
            }
        }
    }
    /// <summary>
    /// 比較兩個文件版的差異
    /// </summary>
    private void CompareVersion()
    {
        string[] files = Directory.GetFiles(LOCAL_RES_PATH);
        // Lists files recursively, including the local manifest, which the server dictionary never
        // contains because ParseVersionFile removes it.
        string[] dirs = Directory.GetFiles(LOCAL_RES_PATH, "*.*", SearchOption.AllDirectories);
        int count = 0;
        foreach (string dir in dirs)
        {
            // Stripping the root turns ".../files/ui/a.bundle" into "ui/a.bundle", and normalising
            // backslashes makes it match manifest keys.
            string fileRelativePath = dir.Replace(LOCAL_RES_PATH, string.Empty);//檔案相較路徑
            fileRelativePath = fileRelativePath.Replace("\\", "/");//格式統一
            string md5hash = GetMD5HashFromFile(fileRelativePath);//md5編碼
            LocalResVersion[fileRelativePath] = md5hash;
            count++;
        }

        foreach (KeyValuePair<string, string> kvp in ServerResVersion)
        {
            string fileRelativePath = kvp.Key;
            string md5hash = kvp.Value;
            // A file is queued when it is missing locally or its hash differs; local files that
            // the manifest does not list are left in place.
            if (!LocalResVersion.ContainsKey(fileRelativePath))
            {
                NeedDownFiles.Add(fileRelativePath);
            }
            else
            {
                string localMd5Hash;
                LocalResVersion.TryGetValue(fileRelativePath, out localMd5Hash);
                // Case-sensitive comparison; local hashes are lowercase hex, so manifest hashes
                // must be too.
                if (!md5hash.Equals(localMd5Hash))
                {
                    NeedDownFiles.Add(fileRelativePath);
                }
            }
        }
        NeedUpdateLocalVersionFile = NeedDownFiles.Count > 0;

    }

    /// <summary>
    /// 解析檔案，將檔案與MD5編碼見解出，用Dictionary把key-value pair 儲存下來
    /// </summary>
    /// <param name="content"></param>
    /// <param name="dict"></param>
    private void ParseVersionFile(string content, Dictionary<string, string> dict)
    {
        if (content == null || content.Length == 0)
        {
            return;
        }
        // Lines without exactly one comma, such as a trailing blank line, are skipped; a duplicate
        // path makes Dictionary.Add throw.
        string[] fileInfos = content.Split('\n');
        foreach (string s in fileInfos)
        {
            string[] inf = s.Split(',');
            if (inf != null && inf.Length == 2)
            {
                dict.Add(inf[0], inf[1]);
            }
        }
        // Drops the manifest's own entry so it is never queued as a download.
        dict.Remove(VERSION_FILE);
    }


    /// <summary>
    /// 下載文字檔
    /// </summary>
    /// <param name="url"></param>
    /// <param name="finishFun"></param>
    /// <returns></returns>
    private IEnumerator DownLoad(string url, HandleFinishDownload finishFun)
    {
        // Yields until the request is done, calls the callback, then disposes, so the callback can
        // still read the bytes.
        WWW www = new WWW(url);
        while (!www.isDone)
        {
            yield return www;
        }
        if (finishFun != null)
        {
            finishFun(www);
        }

        www.Dispose();
    }
    /// <summary>
    /// 輸出檔案的MD5編碼
    /// </summary>
    /// <param name="fileName"></param>
    /// <returns>檔案的MD5編碼字串</returns>
    private string GetMD5HashFromFile(string fileName)
    {
        // A missing file gives an empty string, which never equals a manifest hash, so the file is
        // queued.
        if (!File.Exists(LOCAL_RES_PATH + fileName))
        {
            return string.Empty;
        }
        using (FileStream file = new FileStream(LOCAL_RES_PATH + fileName, FileMode.Open))
        {
            MD5 md5 = new MD5CryptoServiceProvider();
            byte[] retVal = md5.ComputeHash(file);
            // BitConverter gives "0A-1B"; removing dashes and lowering gives "0a1b", the form
            // compared in CompareVersion.
            string result = BitConverter.ToString(retVal);
            result = result.Replace("-", string.Empty);
            result = result.ToLower();
            return result;
        }
    }
    /// <summary>
    /// 進度條設置
    /// </summary>
    /// <param name="progress"></param>
    private void DisplayProgress(double progress)
    {
        if (!DisplayProgressLV)
        {
            return;
        }
        UnityMainThreadDispatcher.Instance().Enqueue(new Action(() =>
        {
            foregroundImage.value = Convert.ToSingle(progress / 100);
        }));
        UnityMainThreadDispatcher.Instance().Enqueue(new Action(() =>
        {
            progressValue.text = progress.ToString() + "%";
        }));


        // Chooses a sprite index: 0% gives 1, 50% gives 21 and 100% gives 41. The queued lambda
        // reads the field when it runs, so a later call made before then wins.
        loadProgress = (int)(progress / 2.5 + 1);
        UnityMainThreadDispatcher.Instance().Enqueue(new Action(() =>
        {
            ProgressSprite.sprite = Resources.Load("Loading/Texture/Loading_Cucumber_" + loadProgress.ToString(), typeof(Sprite)) as Sprite;
        }));
    }


}
