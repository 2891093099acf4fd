// Stand-in for UnityEngine.Purchasing (Unity IAP): a store holding the configured products where every purchase fails as unpaid.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
	public enum ProductType { Consumable }
	public enum PurchaseProcessingResult { Complete }
	public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }
	public enum PurchaseFailureReason { PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid, UserCancelled, PaymentDeclined }

	public class IDs : IEnumerable<KeyValuePair<string, string>>
	{
		readonly Dictionary<string, string> byStore = new Dictionary<string, string>();
		public void Add(string id, params string[] stores) { foreach (var s in stores) byStore[s] = id; }
		internal string For(string store, string fallback) => byStore.TryGetValue(store, out var id) ? id : fallback;
		public IEnumerator<KeyValuePair<string, string>> GetEnumerator() => byStore.GetEnumerator();
		IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
	}

	public class ProductDefinition
	{
		public string id { get; }
		public string storeSpecificId { get; }
		public ProductType type { get; }
		public ProductDefinition(string id, string storeSpecificId, ProductType type) { this.id = id; this.storeSpecificId = storeSpecificId; this.type = type; }
	}

	public class ProductMetadata
	{
		public string localizedPriceString { get; }
		public string localizedTitle { get; }
		public string localizedDescription { get; }
		public string isoCurrencyCode { get; }
		public decimal localizedPrice { get; }
		public ProductMetadata(string priceString, string title, string description, string currencyCode, decimal localizedPrice)
		{
			localizedPriceString = priceString; localizedTitle = title; localizedDescription = description; isoCurrencyCode = currencyCode; this.localizedPrice = localizedPrice;
		}
	}

	public class Product
	{
		/// <summary>Public so that a test can build a paid product itself; the store never makes one.</summary>
		public Product(ProductDefinition definition, ProductMetadata metadata, string receipt = null, string transactionID = null)
		{
			this.definition = definition; this.metadata = metadata; this.receipt = receipt; this.transactionID = transactionID;
		}
		public ProductDefinition definition { get; }
		public ProductMetadata metadata { get; }
		public bool availableToPurchase { get; internal set; } = true;
		public string transactionID { get; internal set; }
		public string receipt { get; internal set; }
	}

	public class ProductCollection
	{
		readonly Product[] products;
		internal ProductCollection(Product[] products) { this.products = products; }
		public Product[] all => products;
		public Product WithID(string id) => products.FirstOrDefault(p => p.definition.id == id);
	}

	public class PurchaseEventArgs
	{
		public PurchaseEventArgs(Product purchasedProduct) { this.purchasedProduct = purchasedProduct; }
		public Product purchasedProduct { get; }
	}

	public interface IStoreExtension { }
	public interface IAppleExtensions : IStoreExtension
	{
		void RegisterPurchaseDeferredListener(Action<Product> callback);
	}
	public interface IExtensionProvider
	{
		T GetExtension<T>() where T : IStoreExtension;
	}
	public interface IStoreController
	{
		ProductCollection products { get; }
		void InitiatePurchase(Product product);
		void InitiatePurchase(string productId);
	}
	public interface IStoreListener
	{
		void OnInitializeFailed(InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
		void OnPurchaseFailed(Product i, PurchaseFailureReason p);
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
	}

	public class StandardPurchasingModule
	{
		static readonly StandardPurchasingModule instance = new StandardPurchasingModule();
		public static StandardPurchasingModule Instance() => instance;
		/// <summary>
		/// Store-specific IDs are always picked for Google Play in this stub, whatever the
		/// platform, while Unity IAP picks them for the store the app runs on.
		/// </summary>
		internal const string StoreName = "GooglePlay";
	}

	public class ConfigurationBuilder
	{
		internal readonly List<ProductDefinition> products = new List<ProductDefinition>();
		public static ConfigurationBuilder Instance(StandardPurchasingModule first) => new ConfigurationBuilder();

		public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
		{
			products.RemoveAll(p => p.id == id);
			products.Add(new ProductDefinition(id, storeIDs == null ? id : storeIDs.For(StandardPurchasingModule.StoreName, id), type));
			return this;
		}
	}

	public static class UnityPurchasing
	{
		/// <summary>Answers at once: OnInitialized with the configured products, or NoProductsAvailable.</summary>
		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			// Initialize answers synchronously here, before it returns, while Unity IAP answers
			// later, after it reaches the store.
			if (builder.products.Count == 0) { listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable); return; }
			var store = new Store(listener, builder.products.Select(d =>
				new Product(d, new ProductMetadata("$0.01", d.id, d.id, "USD", 0.01m))).ToArray());
			listener.OnInitialized(store, store);
		}

		// No payment can be made here, so every purchase is declined.
		class Store : IStoreController, IExtensionProvider, IAppleExtensions
		{
			readonly IStoreListener listener;
			public ProductCollection products { get; }
			public Store(IStoreListener listener, Product[] all) { this.listener = listener; products = new ProductCollection(all); }

			public void InitiatePurchase(string productId) => InitiatePurchase(products.WithID(productId));
			public void InitiatePurchase(Product product)
			{
				bool known = product != null && products.all.Contains(product) && product.availableToPurchase;
				// Every purchase fails here and no payment flow opens, while Unity IAP starts the
				// store's purchase and calls ProcessPurchase once it succeeds.
				listener.OnPurchaseFailed(product, known ? PurchaseFailureReason.PaymentDeclined : PurchaseFailureReason.ProductUnavailable);
			}

			public T GetExtension<T>() where T : IStoreExtension => this is T t ? t : default(T);
			/// <summary>
			/// The callback is ignored in this stub, while Unity IAP calls it when an Apple
			/// purchase is deferred.
			/// </summary>
			public void RegisterPurchaseDeferredListener(Action<Product> callback) { }
		}
	}
}
