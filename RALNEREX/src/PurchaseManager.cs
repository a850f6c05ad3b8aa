/*
 * Registers every product id from four config tables as a Google Play consumable, starts purchases
 * and routes each result to the caller's callback. BuyProductID stores one callback per product id
 * before asking the store, and the store then calls ProcessPurchase or OnPurchaseFailed.
 * ProcessPurchase sends the parsed receipt to PlayFab for validation and returns Pending. The
 * result therefore arrives later in HandlePurchaseSuccess or ShowPurchasePFError, which invoke and
 * remove the callback. Purchases can start only after OnInitialized has set the static controller.
 */
using System.Collections.Generic;
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// Result passed to purchase callbacks. product is null when the request never reached the store,
/// and failureReason stays Unknown unless the store reported a failure.
/// </summary>
public struct PurchaseUnit
{
	public Product product;

	public PurchaseState purchaseState;

	public PlayFabErrorCode errorCode;

	public PurchaseFailureReason failureReason;

	public PurchaseUnit(Product _product, PurchaseState _purchaseState, PlayFabErrorCode _errorCode, PurchaseFailureReason _failureReason = PurchaseFailureReason.Unknown)
	{
		product = _product;
		purchaseState = _purchaseState;
		errorCode = _errorCode;
		failureReason = _failureReason;
	}
}

public class PurchaseManager : ManualSingletonMono<PurchaseManager>, IStoreListener
{
	/// <summary>
	/// Static, so IsInitialized depends only on whether OnInitialized has run on any instance.
	/// </summary>
	private static IStoreController m_StoreController;

	/// <summary>
	/// Keyed by product definition id and holds at most one pending callback per product.
	/// </summary>
	private Dictionary<string, System.Action<PurchaseUnit>> purchaseHandlers = new Dictionary<string, System.Action<PurchaseUnit>>();

	public static IStoreController StoreController => m_StoreController;

	public void InitializePurchasing()
	{
		// This guard only skips work after success, so a call made while initialization is pending
		// or after it failed submits the configuration again.
		if (!IsInitialized)
		{
			ConfigurationBuilder configurationBuilder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance(AppStore.GooglePlay));
			foreach (ConfigGemShopRecord record in SGConfigManager.configGemShop.Records)
			{
				configurationBuilder.AddProduct(record.id, ProductType.Consumable);
			}
			foreach (ConfigSpecialOfferProductRecord record2 in SGConfigManager.configSpecialOfferProduct.Records)
			{
				configurationBuilder.AddProduct(record2.productId, ProductType.Consumable);
			}
			foreach (ConfigTierProductRecord record3 in SGConfigManager.configTierProduct.Records)
			{
				configurationBuilder.AddProduct(record3.productId, ProductType.Consumable);
			}
			foreach (ConfigLevelProductRecord record4 in SGConfigManager.configLevelProduct.Records)
			{
				configurationBuilder.AddProduct(record4.productId, ProductType.Consumable);
			}
			UnityPurchasing.Initialize(this, configurationBuilder);
		}
	}

	public bool IsInitialized => m_StoreController != null;

	public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
	{
		m_StoreController = controller;
	}

	public void OnInitializeFailed(InitializationFailureReason error)
	{
		UnityEngine.Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
	}

	public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
	{
		UnityEngine.Debug.LogError(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
		// After this product's callback runs, the whole table is cleared, so callbacks waiting on
		// other product ids are dropped without being called.
		if (purchaseHandlers.TryGetValue(product.definition.id, out System.Action<PurchaseUnit> handler) && handler != null)
		{
			handler(new PurchaseUnit(product, PurchaseState.FAILED, PlayFabErrorCode.Unknown, failureReason));
		}
		purchaseHandlers.Clear();
	}

	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
	{
		// Each early exit returns Complete, so the store closes the transaction without PlayFab
		// validation.
		if (!IsInitialized)
		{
			UnityEngine.Debug.LogError("Purchase not Initialized");
			purchaseHandlers.Clear();
			return PurchaseProcessingResult.Complete;
		}
		if (e.purchasedProduct == null)
		{
			UnityEngine.Debug.LogError("Attempted to process purchase with unknown product. Ignoring");
			purchaseHandlers.Clear();
			return PurchaseProcessingResult.Complete;
		}
		// Only this early exit notifies the caller (with InvalidReceipt), and it removes just that
		// product's handler; the two exits above clear every handler.
		if (string.IsNullOrEmpty(e.purchasedProduct.receipt))
		{
			UnityEngine.Debug.LogError("Attempted to process purchase with no receipt: ignoring");
			if (purchaseHandlers.ContainsKey(e.purchasedProduct.definition.id))
			{
				if (purchaseHandlers[e.purchasedProduct.definition.id] != null)
				{
					purchaseHandlers[e.purchasedProduct.definition.id](new PurchaseUnit(e.purchasedProduct, PurchaseState.FAILED, PlayFabErrorCode.InvalidReceipt));
				}
				purchaseHandlers.Remove(e.purchasedProduct.definition.id);
			}
			return PurchaseProcessingResult.Complete;
		}
		UnityEngine.Debug.Log("Processing transaction: " + e.purchasedProduct.transactionID);
		// The receipt is a JSON envelope whose Payload field holds more JSON, and
		// GooglePurchase.FromJson unwraps both levels to reach the signed json and signature.
		GooglePurchase googlePurchase = GooglePurchase.FromJson(e.purchasedProduct.receipt);
		ValidateGooglePlayPurchaseRequest request = new ValidateGooglePlayPurchaseRequest
		{
			CurrencyCode = e.purchasedProduct.metadata.isoCurrencyCode,
			PurchasePrice = (uint)(e.purchasedProduct.metadata.localizedPrice * 100m),
			ReceiptJson = googlePurchase.PayloadData.json,
			Signature = googlePurchase.PayloadData.signature
		};
		PlayFabClientAPI.ValidateGooglePlayPurchase(request, delegate
		{
			HandlePurchaseSuccess(e);
		}, delegate(PlayFabError err)
		{
			ShowPurchasePFError(err, e);
		});
		// Pending keeps the store transaction open until ConfirmPendingPurchase is called; the
		// PlayFab callbacks run after this method returns.
		return PurchaseProcessingResult.Pending;
	}

	public void BuyProductID(string productId, System.Action<PurchaseUnit> callback)
	{
		if (!IsInitialized)
		{
			if (callback != null)
			{
				callback(new PurchaseUnit(null, PurchaseState.COMPLETED, PlayFabErrorCode.UnknownError));
			}
			return;
		}
		UnityEngine.Debug.Log("BuyProductID = " + productId);
		// A second request for a product with a handler still waiting gets INCOMPLETE at once and
		// starts no store purchase.
		if (purchaseHandlers.ContainsKey(productId))
		{
			if (callback != null)
			{
				callback(new PurchaseUnit(null, PurchaseState.INCOMPLETE, PlayFabErrorCode.Unknown));
			}
			return;
		}
		// Registered before InitiatePurchase so the store callbacks can find it by id; a null
		// callback is stored too and still blocks repeat purchases of that id.
		purchaseHandlers.Add(productId, callback);
		m_StoreController.InitiatePurchase(productId);
	}

	public void ConfirmPendingPurchase(Product product)
	{
		m_StoreController.ConfirmPendingPurchase(product);
	}

	private void HandlePurchaseSuccess(PurchaseEventArgs e)
	{
		UnityEngine.Debug.Log("Validation successful!");
		// The game server is told the product id before the caller's callback runs; this path does
		// not confirm the pending store transaction.
		ManualSingletonMono<SGUNet>.instance.SendMessageToServer(new MC2S_UpdateDataPurchase(e.purchasedProduct.definition.id));
		if (purchaseHandlers.ContainsKey(e.purchasedProduct.definition.id))
		{
			if (purchaseHandlers[e.purchasedProduct.definition.id] != null)
			{
				purchaseHandlers[e.purchasedProduct.definition.id](new PurchaseUnit(e.purchasedProduct, PurchaseState.COMPLETED, PlayFabErrorCode.Success));
			}
			purchaseHandlers.Remove(e.purchasedProduct.definition.id);
		}
	}

	private void ShowPurchasePFError(PlayFabError error, PurchaseEventArgs e)
	{
		UnityEngine.Debug.Log("Validation failed: " + error.GenerateErrorReport());
		// Only these three codes confirm the pending transaction; any other PlayFab error leaves
		// it unconfirmed here.
		if (error.Error == PlayFabErrorCode.InvalidReceipt || error.Error == PlayFabErrorCode.ReceiptAlreadyUsed || error.Error == PlayFabErrorCode.ReceiptCancelled)
		{
			ConfirmPendingPurchase(e.purchasedProduct);
		}
		if (purchaseHandlers.ContainsKey(e.purchasedProduct.definition.id))
		{
			if (purchaseHandlers[e.purchasedProduct.definition.id] != null)
			{
				purchaseHandlers[e.purchasedProduct.definition.id](new PurchaseUnit(e.purchasedProduct, PurchaseState.FAILED, error.Error));
			}
			purchaseHandlers.Remove(e.purchasedProduct.definition.id);
		}
	}
}
