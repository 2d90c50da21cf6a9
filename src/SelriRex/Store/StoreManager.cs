/*
 * Connects the shop to Unity IAP through one shared listener. Initialize builds a product for each
 * item under the given prefix and starts Unity IAP, which answers with OnInitialized, storing the
 * controller and raising OnReady, or with OnInitializeFailed, raising OnError. Purchase starts a
 * buy, which ends either in ProcessPurchase, granting the pack and raising OnChange, or in
 * OnPurchaseFailed, raising OnError.
 */
namespace SelriRex.Store
{
	using System;
	using UnityEngine;
	using UnityEngine.Purchasing;

	/// <summary>
	/// Sells the shop's packs through Unity IAP. Product ids are the prefix and the item id, such as
	/// "new_game.25_live_pack".
	/// </summary>
	public class StoreManager : IStoreListener
	{
		private static readonly string[] items =
		{
			"25_live_pack", "100_live_pack", "infinite_lives", "50_hint_pack", "250_hint_pack", "infinite_hints"
		};

		/// <summary>
		/// Exists before Initialize, so the shop can subscribe while the store starts.
		/// </summary>
		public static readonly StoreManager instance = new StoreManager();

		public bool isReady;
		public event Action OnReady;
		public event Action<string> OnChange;
		public event Action<string> OnError;

		private string preffix;
		private IStoreController controller;

		public static void Initialize(string preffix)
		{
			instance.preffix = preffix;
			var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
			foreach (var item in items)
			{
				// All six items, the infinite ones included, are registered as consumables.
				builder.AddProduct(instance.GetProductId(item), ProductType.Consumable);
			}

			UnityPurchasing.Initialize(instance, builder);
		}

		/// <summary>
		/// GetPrice and Purchase read the controller that OnInitialized sets, so they need isReady
		/// to be true first.
		/// </summary>
		public string GetPrice(string itemId)
		{
			return controller.products.WithID(GetProductId(itemId)).metadata.localizedPriceString;
		}

		public void Purchase(string itemId)
		{
			controller.InitiatePurchase(GetProductId(itemId));
		}

		private string GetProductId(string itemId)
		{
			return string.Format("{0}.{1}", preffix, itemId);
		}

		public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
		{
			this.controller = controller;
			isReady = true;

			if (OnReady != null)
			{
				OnReady();
			}
		}

		public void OnInitializeFailed(InitializationFailureReason error)
		{
			Debug.LogWarningFormat("Store: initialization failed: {0}", error);

			if (OnError != null)
			{
				OnError(error.ToString());
			}
		}

		/// <summary>
		/// Grants the paid pack, then tells the shop.
		/// </summary>
		public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
		{
			// Strips the prefix and its dot: with prefix "new_game", "new_game.100_live_pack"
			// gives "100_live_pack".
			var itemId = e.purchasedProduct.definition.id.Substring(preffix.Length + 1);
			switch (itemId)
			{
				case "25_live_pack":
					GameState.IncrementLives(25);
					break;
				case "100_live_pack":
					GameState.IncrementLives(100);
					break;
				case "infinite_lives":
					GameState.ActivateInfiniteLives();
					break;
				case "50_hint_pack":
					GameState.IncrementHints(50);
					break;
				case "250_hint_pack":
					GameState.IncrementHints(250);
					break;
				case "infinite_hints":
					GameState.ActivateInfiniteHints();
					break;
			}

			// An id outside the six grants nothing but still raises OnChange and completes.
			if (OnChange != null)
			{
				OnChange(itemId);
			}

			// Complete tells Unity IAP that the purchase needs no further processing.
			return PurchaseProcessingResult.Complete;
		}

		public void OnPurchaseFailed(Product product, PurchaseFailureReason reason)
		{
			if (OnError != null)
			{
				OnError(reason.ToString());
			}
		}
	}
}
