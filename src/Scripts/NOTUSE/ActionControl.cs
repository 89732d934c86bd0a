/*
 * Holds the inspector-assigned UI references for one list entry, grouped into one serializable
 * data class per entry kind, with ActionType marking which group applies. Only the CheckList kind
 * has behavior here: OpenCheckMark and CloseCheckMark show or hide its check mark. Both can also
 * be run from the component's context menu. Both resolve the mark through SetCheckMark on first
 * use when it was left unassigned.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class ActionControl : MonoBehaviour {

	/// <summary>
	/// Only the CheckList value is tested in this class; the other data groups are plain reference
	/// holders.
	/// </summary>
	public Action_Type ActionType;
	public DailyData Daily;
	public BounslogData Bounslog;
	public PointsData Points;
	public CheckListData CheckList;
	public LotteryData Lottery;
	public AddVauleData AddVaule;
	public AddVauleLogData AddVauleLog;

	public SingleAddVauleData SingleAddVaule;
	public VIPcardData VIPcard;
	public HappyHourData HappyHour;
	public FriendQuestData FriendQuest;

	[ContextMenu("OpenCheckMark")]
	public void OpenCheckMark()
	{
		// Any other entry type only logs a warning, and the check mark is not touched.
		if (ActionType.Equals(Action_Type.CheckList)) 
		{
			// Lazy lookup: once SetCheckMark stores the child, later calls reuse the cached
			// reference instead of searching again.
			if(CheckList.checkMark == null)
			{
				SetCheckMark ();
			}
			CheckList.checkMark.SetActive (true);
		}
		else 
		{
			Debug.LogWarning (">>> 該物件的類型不是CheckList");
		}
	}

	[ContextMenu("CloseCheckMark")]
	public void CloseCheckMark()
	{
		if (ActionType.Equals(Action_Type.CheckList)) 
		{
			if(CheckList.checkMark == null)
			{
				SetCheckMark ();
			}
			// Same path as OpenCheckMark, but it deactivates the mark instead of activating it.
			CheckList.checkMark.SetActive (false);
		}
		else  
		{
			Debug.LogWarning (">>> 該物件的類型不是CheckList");
		}
	}

	public void SetCheckMark()
	{
		// FindChild matches by name among this transform's children; if no child is named
		// Image_CheckMark it returns null, and reading gameObject then throws.
		CheckList.checkMark = transform.FindChild ("Image_CheckMark").gameObject;
	}

	/// <summary>
	/// Serializable lets Unity show these nested groups in the inspector and save their assigned
	/// references with the object.
	/// </summary>
	[System.Serializable]
	public class DailyData
	{

		public Image image_Type;
		public TextMeshProUGUI InfoName;
		public TextMeshProUGUI InfoContent;

		public Button button;
		public TextMeshProUGUI button_TM;
	}

	[System.Serializable]
	public class BounslogData
	{

		public Image image_Type;
		public TextMeshProUGUI InfoName;
		public TextMeshProUGUI InfoContent;
		public TextMeshProUGUI InfoDate;


		public Button button;
		public TextMeshProUGUI button_TM;
	}

	[System.Serializable]
	public class PointsData
	{
		public Image image_Type;
		public TextMeshProUGUI InfoName;
		public TextMeshProUGUI InfoContent;
		public TextMeshProUGUI InfoDate;

		public TextMeshProUGUI InfoSell;
		public TextMeshProUGUI InfoSell_Points;

		public TextMeshProUGUI InfoGiftNum;

		public Button button;
		public TextMeshProUGUI button_TM;
	}

	[System.Serializable]
	public class CheckListData
	{

		public Image image;
		/// <summary>
		/// Filled by SetCheckMark when left empty in the inspector.
		/// </summary>
		public GameObject checkMark;
		public TextMeshProUGUI giftNum;
		public Button button;
	}

	[System.Serializable]
	public class LotteryData
	{

		public TextMeshProUGUI MissionInfo;
		public TextMeshProUGUI MissionNum;
		public Image[] MissionType;
		public TextMeshProUGUI[] MissionBouns;
		public Button button;

	}

	[System.Serializable]
	public class AddVauleData
	{

		public TextMeshProUGUI MissionInfo;
		public Image[] MissionType;
		public TextMeshProUGUI[] MissionBouns;
		public Button button;
	}

	[System.Serializable]
	public class AddVauleLogData
	{

		public TextMeshProUGUI MissionInfo;
		public TextMeshProUGUI MissionProgress;
		public Image[] MissionType;
		public TextMeshProUGUI[] MissionBouns;
		public Button button;

		public Sprite[] sprites;
	}

	[System.Serializable]
	public class SingleAddVauleData
	{

		public TextMeshProUGUI MissionInfo;
		public Image[] MissionType;
		public TextMeshProUGUI[] MissionBouns;
		public Button button;

	}

	[System.Serializable]
	public class VIPcardData
	{

		public Image MissionType;
		public TextMeshProUGUI MissionInfo;
		public TextMeshProUGUI TextDate;
		public Button button;
		public Button button_Buy;
		public TextMeshProUGUI[] TextContent;

	}

	[System.Serializable]
	public class HappyHourData
	{

		public Image image_Type;

		public TextMeshProUGUI InfoContent;

	}

	[System.Serializable]
	public class FriendQuestData
	{

		public Image FriendPhoto;
		public TextMeshProUGUI FriendName;
		public TextMeshProUGUI FriendProgress;
		public Slider FriendSlider;
		public Button button;

	}

}
