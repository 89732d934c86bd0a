/*
 * Builds a hint frame as a bare GameObject with Text children for the title and content, plus
 * either one OK button or a Yes and a No button. Every label is looked up by key in
 * GameData.GameTextList. Each button destroys the whole frame first and then runs its own action,
 * which may be null.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 提示框: 標題、內容與按鈕, 文字為 GameData.GameTextList 的鍵值
/// </summary>
public class HintFrame
{
    /// <summary>
    /// 單一按鈕的提示框, 按下後關閉並執行 okAction
    /// </summary>
    public static GameObject InstantiateFrame(HintFrameType type, string title, string content, string ok = null, Action okAction = null)
    {
        GameObject frame = CreateFrame(type, title, content);
        // A null ok key falls back to TM_OK, and a null okAction only closes the frame.
        CreateButton(frame, "OK", ok ?? "TM_OK", okAction);
        return frame;
    }

    /// <summary>
    /// 是/否的提示框, 是執行 action, 否執行 second
    /// </summary>
    public static GameObject InstantiateFrame(HintFrameType type, string title, string content, string yes, string no, Action action, Action second = null)
    {
        GameObject frame = CreateFrame(type, title, content);
        // Unlike the OK overload, null yes or no keys are not replaced, so that button gets empty
        // text from GetText.
        CreateButton(frame, "Yes", yes, action);
        CreateButton(frame, "No", no, second);
        return frame;
    }

    private static GameObject CreateFrame(HintFrameType type, string title, string content)
    {
        //樣式 Long 只是較長的內容框
        GameObject frame = new GameObject(type == HintFrameType.Long ? "HintFrameLong" : "HintFrame");
        CreateText(frame, "Title", title);
        CreateText(frame, "Content", content);
        return frame;
    }

    private static void CreateText(GameObject parent, string name, string key)
    {
        GameObject obj = new GameObject(name);
        obj.transform.SetParent(parent.transform, false);
        obj.AddComponent<Text>().text = GetText(key);
    }

    private static void CreateButton(GameObject frame, string name, string key, Action action)
    {
        GameObject obj = new GameObject(name);
        obj.transform.SetParent(frame.transform, false);
        Button button = obj.AddComponent<Button>();
        CreateText(obj, "Text", key);
        // The frame is destroyed before the action runs, so an action that opens a new frame does
        // so after this one is queued for removal.
        button.onClick.AddListener(() =>
        {
            UnityEngine.Object.Destroy(frame);
            if (action != null)
            {
                action();
            }
        });
    }

    private static string GetText(string key)
    {
        if (string.IsNullOrEmpty(key))
        {
            return string.Empty;
        }
        try
        {
            GameText gameText;
            // A key missing from the list shows as the key itself; for example, TM_OK with no
            // entry displays "TM_OK".
            return GameData.GameTextList.TryGetValue(key, out gameText) ? gameText.Text : key;
        }
        catch (TypeInitializationException)
        {
            //遊戲資料還沒下載 (例如更新檢查時), 顯示鍵值
            return key;
        }
    }
}
