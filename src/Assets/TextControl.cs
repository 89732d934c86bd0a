/*
 * Fills this object's text from the game text table once at start, using its own GameObject name
 * as the key. An object whose name is not in the table keeps its text.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

//**文字控制器 用來綁定 讓UI自己去抓資料表內的資料並塞到自己身上 別人想拿還要去呼叫**
//-- 程式自動取得 文字內容。
public class TextControl : MonoBehaviour
{
    private Text text;
    private TextMeshProUGUI textPro;

    /// <summary>
    /// Returns 0 for a legacy Text, 1 for TextMeshPro and -1 for neither, and caches the component
    /// it finds. Text wins when both are present, and -1 leaves the text unchanged.
    /// </summary>
    private int CheckText
    {
        get
        {
            if (GetComponent<Text>())
            {
                if (text == null)
                {
                    text = GetComponent<Text>();
                }
                return 0;
            }
            else if (GetComponent<TextMeshProUGUI>())
            {
                if (textPro == null)
                {
                    textPro = GetComponent<TextMeshProUGUI>();
                }
                return 1;
            }
            else
            {
                return -1;
            }
        }
    }

    void Start()
    {
        string Temp = gameObject.name;
        if (GameData.GameTextList.ContainsKey(Temp))
        {
            switch (CheckText)
            {
                case 0:
                    text.text = GameData.GameTextList[Temp].Text;
                    break;
                case 1:
                    textPro.text = GameData.GameTextList[Temp].Text;
                    break;
            }
        }
    }
}
