/*
 * Unity IAP store listener that registers seven consumable products at Start and keeps the store
 * controller once initialization succeeds. OnPurchaseClicked shows the loading indicator and asks
 * the controller to buy. The store then calls ProcessPurchase, which reads the diamond count from
 * the game server, sends the receipt to the server, and shows the difference as gained diamonds.
 * OnPurchaseFailed shows a cancel or failure hint, and both callbacks close the loading indicator.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;
using TMPro;
using Assets.Resource.Common.Script.DataAccess.BearClient;

public class PurchaseManager : MonoBehaviour, IStoreListener
{
	public GameObject BuyTipsPanel;
	public TextMeshProUGUI BuyTips;

	/// <summary>
	/// Null until OnInitialized runs, so a click before that throws inside OnPurchaseClicked and
	/// goes to its retry path.
	/// </summary>
	private IStoreController controller;
	private int OnPurchaseClickedErrorTimes;

	void Start()
	{
		var module = StandardPurchasingModule.Instance();
		var builder = ConfigurationBuilder.Instance(module);
		builder.AddProduct("oblevia.chefbear.30nt", ProductType.Consumable);
		builder.AddProduct("oblevia.chefbear.90nt", ProductType.Consumable);
		builder.AddProduct("oblevia.chefbear.150nt", ProductType.Consumable);
		builder.AddProduct("oblevia.chefbear.300nt", ProductType.Consumable);
		builder.AddProduct("oblevia.chefbear.590nt", ProductType.Consumable);
		builder.AddProduct("oblevia.chefbear.1490nt", ProductType.Consumable);
		builder.AddProduct("oblevia.chefbear.2990nt", ProductType.Consumable);
		UnityPurchasing.Initialize(this, builder);
	}

	public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
	{
		this.controller = controller;
	}

	public void OnInitializeFailed(InitializationFailureReason error)
	{
	}

	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
	{
		ToolFunction.LoadingPaw_Open();
		try
		{
			GetPlayerDataRequest playerDataRequest = new GetPlayerDataRequest();
			GetPlayerDataResponse playerDataResponse = BearClient.POST<GetPlayerDataRequest, GetPlayerDataResponse>(playerDataRequest);
			int diamondCount = playerDataResponse.Diamond.Value;//購買前的鑽石數量

			AddPlayerDiamondRequest addDiamondRequest = new AddPlayerDiamondRequest();
			Product product = e.purchasedProduct;
			addDiamondRequest.ProductID = product.definition.id;
			addDiamondRequest.Content = product.receipt;
			addDiamondRequest.TransactionID = product.transactionID;
			addDiamondRequest.StoreID = 2;
			AddPlayerDiamondResponse addDiamondResponse = BearClient.POST<AddPlayerDiamondRequest, AddPlayerDiamondResponse>(addDiamondRequest);

			if (addDiamondResponse.IsSuccess)
			{
				// Gain is the new total minus the earlier total, e.g. 100 before and 190 after
				// shows 90.
				diamondCount = addDiamondResponse.Diamond.Value - diamondCount;
				if (BuyTipsPanel != null)
				{
					BuyTipsPanel.SetActive(true);
					BuyTips.text = string.Concat("本次購買共獲得", diamondCount, "鑽石");
				}
				else
				{
					Debug.LogWarning(">>> 沒有引用BuyTipsPanel物件");
				}
				UIManager.instance.UpdatePlayerAccount();
			}
			ToolFunction.LoadingPaw_Close();
		}
		catch (Exception)
		{
			ToolFunction.LoadingPaw_Close();
		}
		// Complete is returned on every path, including exceptions and an unsuccessful server
		// reply, so the store treats the transaction as finished.
		return PurchaseProcessingResult.Complete;
	}

	public void OnPurchaseFailed(Product item, PurchaseFailureReason r)
	{
		try
		{
			if (r == PurchaseFailureReason.UserCancelled)
			{
				HintFrame.InstantiateFrame(HintFrameType.Normal, "TM_Hint", "TM_BuyCancel", "TM_OK", null);
			}
			else
			{
				HintFrame.InstantiateFrame(HintFrameType.Normal, "TM_Hint", "TM_BuyFail", "TM_OK", null);
			}
		}
		catch (Exception)
		{
			ToolFunction.LoadingPaw_Close();
		}
		ToolFunction.LoadingPaw_Close();
	}

	public void OnPurchaseCompletes(Product item)
	{
		if (UIManager.instance != null)
		{
			UIManager.instance.UpdatePlayerAccount();
		}
	}

	public void OnPurchaseClicked(string productId)
	{
		ToolFunction.LoadingPaw_Open();
		try
		{
			controller.InitiatePurchase(productId);
		}
		catch (Exception)
		{
			// Starting from 0, this allows three attempts in total; after the third failure only
			// the loading indicator is closed.
			OnPurchaseClickedErrorTimes++;
			if (OnPurchaseClickedErrorTimes < 3)
			{
				OnPurchaseClicked(productId);
			}
			else
			{
				ToolFunction.LoadingPaw_Close();
			}
		}
	}
}
