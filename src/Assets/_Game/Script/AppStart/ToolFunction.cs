/*
 * Static helpers: a shared loading object that is made on first open and then shown or hidden, and
 * a width count for text.
 */
using UnityEngine;

/// <summary>
/// 共用工具
/// </summary>
public static class ToolFunction
{
    //連線中畫面
    private static GameObject loadingPaw;

    /// <summary>
    /// 開啟連線中畫面
    /// </summary>
    public static void LoadingPaw_Open()
    {
        // Created once, then reused by later opens.
        if (loadingPaw == null)
        {
            loadingPaw = new GameObject("LoadingPaw");
        }
        loadingPaw.SetActive(true);
    }

    /// <summary>
    /// 關閉連線中畫面
    /// </summary>
    public static void LoadingPaw_Close()
    {
        if (loadingPaw != null)
        {
            loadingPaw.SetActive(false);
        }
    }

    /// <summary>
    /// 文字長度: 半形字算1, 全形字(中文等)算2
    /// </summary>
    public static int CountText(string text)
    {
        int count = 0;
        if (text == null)
        {
            return count;
        }
        foreach (char c in text)
        {
            // Characters above 0xFF count as 2; for example, "ab中" gives 1 + 1 + 2 = 4.
            count += c > 0xFF ? 2 : 1;
        }
        return count;
    }
}
