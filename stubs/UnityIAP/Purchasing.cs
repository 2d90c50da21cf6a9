// Stand-in for the Unity IAP billing service (UnityEngine.Purchasing): it starts at once with a
// placeholder price for each product and answers every purchase unpaid, except the one that a
// test's own call to PayNextPurchase makes paid.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
	public enum ProductType
	{
		Consumable, NonConsumable
	}

	public enum InitializationFailureReason
	{
		PurchasingUnavailable
	}

	public enum PurchaseFailureReason
	{
		PaymentDeclined
	}

	public enum PurchaseProcessingResult
	{
		Complete, Pending
	}

	public class ProductDefinition
	{
		public string id;
	}

	public class ProductMetadata
	{
		public string localizedPriceString = "n/a";
	}

	public class Product
	{
		public ProductDefinition definition = new ProductDefinition();
		public ProductMetadata metadata = new ProductMetadata();
	}

	public class ProductCollection
	{
		internal readonly List<Product> all = new List<Product>();

		public Product WithID(string id)
		{
			return all.FirstOrDefault(p => p.definition.id == id);
		}
	}

	public class PurchaseEventArgs
	{
		public Product purchasedProduct;
	}

	public interface IExtensionProvider
	{
	}

	public interface IStoreController
	{
		ProductCollection products { get; }
		void InitiatePurchase(string productId);
	}

	public interface IStoreListener
	{
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
		void OnInitializeFailed(InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
		void OnPurchaseFailed(Product i, PurchaseFailureReason p);
	}

	public class StandardPurchasingModule
	{
		public static StandardPurchasingModule Instance()
		{
			return new StandardPurchasingModule();
		}
	}

	public class ConfigurationBuilder
	{
		internal readonly ProductCollection products = new ProductCollection();

		public static ConfigurationBuilder Instance(StandardPurchasingModule module)
		{
			return new ConfigurationBuilder();
		}

		public ConfigurationBuilder AddProduct(string id, ProductType type)
		{
			products.all.Add(new Product { definition = new ProductDefinition { id = id } });
			return this;
		}
	}

	public static class UnityPurchasing
	{
		private static bool paid;

		/// <summary>For tests only: the next purchase is paid.</summary>
		public static void PayNextPurchase()
		{
			paid = true;
		}

		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			// Calls OnInitialized before returning and passes null extensions. Unity initializes
			// asynchronously and passes an extension provider.
			listener.OnInitialized(new StoreController { listener = listener, products = builder.products }, null);
		}

		private class StoreController : IStoreController, IExtensionProvider
		{
			public IStoreListener listener;

			public ProductCollection products { get; set; }

			public void InitiatePurchase(string productId)
			{
				var product = products.WithID(productId);
				if (paid)
				{
					paid = false;
					// The returned result is ignored. In Unity, a Pending result keeps the
					// transaction open until it is confirmed.
					listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
				}
				else
				{
					listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
				}
			}
		}
	}
}
