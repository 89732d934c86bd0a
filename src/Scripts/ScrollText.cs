/*
 * Marquee for TextMeshPro text driven by a Scrollbar. When the counted text exceeds TextLimit,
 * Update moves the scrollbar value back and forth between 0 and 1 at 0.1 per second, about ten
 * seconds per sweep. Otherwise the text is pinned by pivot and scrollbar value according to
 * TextAlignment. Start handles the initial text and the TextDetail setter handles later changes.
 * The value rises until DelayTime passes, when SetCanStart turns it back toward 0.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// [功能]：文字滾動器
/// [使用方法]：
/// step 1）請勿用該層包文字
/// step 2）請拉入一個Scrollbar滑條，再把滑條設為0數值
/// step 3）依照說明增及修改提示字數、字體大小
/// step 4）有問題請聯絡成員
/// </summary>
public class ScrollText : MonoBehaviour
{
	public enum Alignment // 必要
	{
		置左 = 0,
		置中 = 1,
		置右 = 2
	}

	public Alignment TextAlignment = Alignment.置中;

	string textDetail;
	public string TextDetail
	{
		get
		{
			return textDetail;
		}
		set
		{
			textDetail = value;
			// TextPro and ScrollBar are used here, so both must be assigned before TextDetail is
			// set.
			TextPro.text = TextDetail;
			CountText();

			if (TextCount > TextLimit) //如果文字大於文字撐開極限
			{
				CanLoop = true;
			}
			else
			{
				CanLoop = false;
				// (int)TextAlignment * 0.5 maps 0, 1, 2 to 0, 0.5, 1, matching the pivots set in
				// Start.
				TextPro.rectTransform.pivot = new Vector2((int)TextAlignment * 0.5f, 0.5f);
				ScrollBar.value = (int)TextAlignment * 0.5f;

			}
		}
	} // 必要

	[Header("延遲時間")]
	[Tooltip("文字從靜止到開始循環的延遲時間")]
	public float DelayTime;

	public int TextLimit;//提示文字限制
	private int TextCount;
	private RectTransform Rect;

	[Header("滑條")]
	public Scrollbar ScrollBar; // 必要

	[Header("拉入文字")]
	public TextMeshProUGUI TextPro; // 必要
	public RectTransform TextRect; // 必要

	private bool CanStart;//用來調整要滾動到最左邊還是最右邊
	private bool CanLoop; // 必要



	public void Start()
	{
		Rect = GetComponent<RectTransform>();
		Invoke("SetCanStart", DelayTime);

		// With empty initial text neither looping nor alignment is set up until TextDetail is
		// assigned.
		if (TextPro.text.Length > 0)
		{
			TextCount = ToolFunction.CountText(TextPro.text);


			if (TextCount > TextLimit) //如果文字大於文字撐開極限
			{
				CanLoop = true;
			}
			else
			{
				switch (TextAlignment)
				{
					case Alignment.置左:
						TextPro.rectTransform.pivot = new Vector2(0f, 0.5f);
						ScrollBar.value = 0f;
						break;

					case Alignment.置中:
						TextPro.rectTransform.pivot = new Vector2(0.5f, 0.5f);
						ScrollBar.value = 0.5f;
						break;

					case Alignment.置右:
						TextPro.rectTransform.pivot = new Vector2(1f, 0.5f);
						ScrollBar.value = 1f;
						break;
				}
			}
		}
	}


	public void Update()
	{
		if (CanLoop)//如果可以進行跑馬燈效果
		{
			if (CanStart) //如果可以開始
			{
				// The direction flips only after the value reaches an end, so one more step is
				// applied in the old direction on that frame.
				if (ScrollBar.value <= 0)//如果滑條移動到底
				{
					CanStart = false;
				}

				ScrollBar.value -= 0.1f * Time.deltaTime;
			}
			else
			{
				if (ScrollBar.value >= 1)//如果滑條移動到底
				{
					CanStart = true;
				}

				ScrollBar.value += 0.1f * Time.deltaTime;
			}
		}
	}


	public void SetCanStart()
	{
		CanStart = true;
	}

	/// <summary>文字計數</summary>
	public void CountText()
	{
		TextCount = ToolFunction.CountText(TextDetail);
	}
}
