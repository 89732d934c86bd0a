using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class AnimatorImageTools : MonoBehaviour
{
    /// <summary>
    /// image 來源
    /// </summary>
    public Image Image_Custom;

    /// <summary>
    /// image 私有元件
    /// </summary>
    private Image _image;

    /// <summary>
    /// 圖片控制
    /// </summary>
    [Tooltip("沒用到可留空")]
    public Sprite[] SptiteList;

    /// <summary>
    /// 物件控制
    /// </summary>
    [Tooltip("沒用到可留空")]
    public GameObject[] CtrlObj;

    /// <summary>
    /// 刪除物件
    /// </summary>
    [Tooltip("需要透過動畫去刪除的元件(可留空)")]
    public GameObject DeleteObj;

    /// <summary>
    /// error 回報
    /// </summary>
    private bool Error = false;
    
    /// <summary>
    /// Image_Custom wins on every call. Otherwise the object's own Image is found once and cached.
    /// With neither, Error is set and null is returned.
    /// </summary>
    private Image image()
    {
        if(Image_Custom != null)
        {
            _image = Image_Custom;
            return Image_Custom;
        }
        else if (_image == null)
        {           
            if (GetComponent<Image>())
            {
                _image = GetComponent<Image>();
            }
            else
            {
                Error = true;
            }
        }
        return _image;
    }

    /// <summary>
    /// 委派浪漫化
    /// </summary>
    public event EventHandler AnimeHandler;

    public void Start()
    {
        image();        
    }

    /// <summary>
    /// 由動畫觸發切換Image Sprite
    /// </summary>
    /// <param name="i"></param>
    public void ChangeImage(int i)
    {
        // Only an empty array is caught here. i must still be below SptiteList.Length, and a null
        // image() throws.
        if(SptiteList.Length > 0)
        {
            image().sprite = @SptiteList[i];
        }
        else
        {
            Debug.Log(">>> [" + this.gameObject.name + "]SptiteList長度為0 or 沒有附加Image元件");
        }
        
    }

    /// <summary>
    /// 由動畫觸發開啟物件
    /// </summary>
    /// <param name="i"></param>
    public void OpenObj(int i)
    {
        // i indexes CtrlObj as set in the inspector. An index out of range throws.
        CtrlObj[i].SetActive(true);
    }

    /// <summary>
    /// 關閉物件
    /// </summary>
    /// <param name="i"></param>
    public void CloseObj(int i)
    {
        CtrlObj[i].SetActive(false);
    }

    /// <summary>
    /// 動畫觸發動作
    /// </summary>
    public void AnimeatorHandler()
    {
        // The sender is this component. With no subscriber, only a log line is written.
        if(AnimeHandler != null)
        AnimeHandler(this, EventArgs.Empty);
        else
            Debug.Log(">>> 未執行動畫呼叫");
    }

    /// <summary>
    /// 使用Unity Action 刪除物件
    /// </summary>
    public void DestroyObj()
    {
        Destroy(DeleteObj);
    }

    /// <summary>
    /// 動畫官方擴充
    /// </summary>
    public void TimeScaleCtrl(int i)
    {
        // The int becomes the global time scale: 0 pauses scaled time for every object, 1 is
        // normal speed.
        Time.timeScale = i;
    }


}
