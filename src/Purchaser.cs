/*
 * Wraps Unity IAP. InitializePurchasing registers each ShopData row with ShopType 2 as a
 * consumable and starts UnityPurchasing with this object as the listener. Store callbacks hide the
 * loading panels on the two shop panels reached through tuic and fill their product lists on
 * success. On a completed purchase they look up the matching ShopData row and pass it to
 * PaySuccess for rewards and tips. Controller and extension provider are static, so one
 * initialization serves every instance until GlobalManager.RefreshScene clears the controller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using RangerGame;
using DG.Tweening;

public class Purchaser : MonoBehaviour, IStoreListener
{
	/// <summary>
	/// Public and static so GlobalManager.RefreshScene can null it. IsInitialized treats either
	/// field being null as uninitialized.
	/// </summary>
	public static IStoreController m_StoreController;

	private static IExtensionProvider m_StoreExtensionProvider;

	[NonSerialized]
	public GameObject content;

	[NonSerialized]
	public GameObject storePanelItemPrefab;

	[NonSerialized]
	public GameObject buttonPanel;

	[NonSerialized]
	public ScrollRect scrollView;

	[NonSerialized]
	public int shopType;

	public TransferUIController tuic;


	void Start()
	{
	}

	public void QuantityCallPayment()
	{

	}

	public void InitializePurchasing()
	{
		if (IsInitialized())
		{
			return;
		}
		ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
		// 消耗品
		foreach (var product in GameData.getAllData<ShopData>())
		{
			// Only rows with ShopType 2 are registered, so no other row can be bought through the
			// store.
			if (product.ShopType == 2)
			{
				builder.AddProduct(product.ProductID, ProductType.Consumable);
			}
		}

		// Initialization is asynchronous. The result arrives through OnInitialized or
		// OnInitializeFailed.
		UnityPurchasing.Initialize(this, builder);
	}


	private bool IsInitialized()
	{
		return m_StoreController != null && m_StoreExtensionProvider != null;
	}

	public void BuyConsumable(string productId)
	{
		BuyProductID(productId);
	}

	//非消耗品
	public void BuyNonConsumable()
	{
	}
	//订阅
	public void BuySubscription()
	{
	}

	/// <summary>
	/// 购买产品
	/// </summary>
	/// <param name="productId">产品ID</param>
	public void BuyProductID(string productId)
	{
		if (IsInitialized())
		{
			// WithID returns null for an unknown id. The product must also report
			// availableToPurchase.
			Product product = m_StoreController.products.WithID(productId);
			if (product != null && product.availableToPurchase)
			{
				// Both loading panels stay visible until ProcessPurchase or OnPurchaseFailed hides
				// them.
				tuic.wsp.lodingPanel.gameObject.SetActive(true);
				tuic.asp.lodingPanel.gameObject.SetActive(true);
				Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
				m_StoreController.InitiatePurchase(product);
			}
			else
			{
				Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
			}
		}
		else
		{
			Debug.Log("BuyProductID FAIL. Not initialized.");
		}
	}

	/// <summary>
	/// 恢复购买.
	/// </summary>
	public void RestorePurchases()
	{
		// 如果Purchasing 没有被初始化，返回
		if (!IsInitialized())
		{
			Debug.Log("RestorePurchases FAIL. Not initialized.");
			return;
		}

		// 在iOS和Mac类平台 就可以进行恢复购买.
		if (Application.platform == RuntimePlatform.IPhonePlayer ||
			Application.platform == RuntimePlatform.OSXPlayer)
		{
			Debug.Log("RestorePurchases started ...");

			// Restore exists only on Apple platforms. The callback reports whether the request
			// finished, and any restored purchases arrive through ProcessPurchase.
			m_StoreExtensionProvider.GetExtension<IAppleExtensions>().RestoreTransactions((result) =>
			{
				Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
			});
		}
		else
		{
			Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
		}
	}

	/*
	 * 1、OnInitialized: IStoreListener 初始化成功Called 当IStoreListener 初始化成功时
	 */
	public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
	{
		//获取消耗品信息
		Debug.Log("OnInitialized: PASS");
		// Both fields must be set before IsInitialized returns true.
		m_StoreController = controller;
		m_StoreExtensionProvider = extensions;
		//处理消耗品
		InitList(controller);
		tuic.wsp.lodingPanel.gameObject.SetActive(false);
		tuic.asp.lodingPanel.gameObject.SetActive(false);
	}

	public void InitList(IStoreController controller)
	{
		tuic.wsp.Establish(controller);
		tuic.asp.Establish(controller);
	}

	/*
	 * OnInitializeFailed: IStoreListener初始化失败Called 当IStoreListener 初始化失败时
	 */
	public void OnInitializeFailed(InitializationFailureReason error)
	{
		Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
		tuic.wsp.lodingPanel.gameObject.SetActive(false);
		tuic.asp.lodingPanel.gameObject.SetActive(false);
	}

	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
	{
		if (tuic.wsp.lodingPanel != null)
		{
			tuic.wsp.lodingPanel.gameObject.SetActive(false);
		}
		if (tuic.asp.lodingPanel != null)
		{
			tuic.asp.lodingPanel.gameObject.SetActive(false);
		}
		// Matches the store product id against ShopData.ProductID. FirstOrDefault gives null when
		// no row matches.
		var shopData = GameData.getAllData<ShopData>().FirstOrDefault((ShopData a) => a.ProductID == args.purchasedProduct.definition.id);
		PaySuccess(shopData);

		// Complete tells Unity IAP the purchase is finished, so it is not redelivered. The reward
		// has already been granted synchronously by PaySuccess.
		return PurchaseProcessingResult.Complete;
	}

	public void PaySuccess(ShopData chargePoint)
	{
		// The reward is always granted through wsp. Tips appear on whichever panels are active in
		// the hierarchy; for example, ShopNumber 100 shows "+100" followed by the text for key
		// "151".
		tuic.wsp.RewardDistribution(chargePoint);
		if (tuic.wsp.gameObject.activeInHierarchy)
		{ 
			tuic.wsp.uic.DisplayTips("+" + chargePoint.ShopNumber + GameData.getText("151"));
		}
		if (tuic.asp.gameObject.activeInHierarchy)
		{
			tuic.asp.umc.DisplayTips("+" + chargePoint.ShopNumber + GameData.getText("151"));
		}
		
		// Items with Disposable set to 1 cause both panels to refresh, with arguments 2 and 4.
		if (chargePoint.Disposable == 1)
		{
			tuic.wsp.RefreshPanel(2);
			tuic.asp.RefreshPanel(4);
		}
	}

	// 购物失败 .
	public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
	{
		tuic.wsp.lodingPanel.gameObject.SetActive(false);
		tuic.asp.lodingPanel.gameObject.SetActive(false);
		Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
	}

	public void AdsFinished(int chargePointID)
	{
		// Rewarded ads reuse the payment path by looking the row up by ID. getSingleData returns
		// null when no row has that ID.
		ShopData chargePoint = GameData.getSingleData<ShopData>(chargePointID);
		PaySuccess(chargePoint);
		tuic.wsp.lodingPanel.gameObject.SetActive(false);
		tuic.asp.lodingPanel.gameObject.SetActive(false);
	}

	public void AllMerchandiseDisplayed()
	{
	}

	public void PartialCategoryDisplayCommodities(int id)
	{
	}
	[NonSerialized]
	public List<Commodity> spi = new List<Commodity>();

	public void ButtonColorChange(int label)
	{
	}
}
