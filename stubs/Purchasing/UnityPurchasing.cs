// Stand-in for Unity IAP (UnityEngine.Purchasing) with the members the gem shop calls. The store is
// one with a catalog of prices by store product id (Catalog, filled by whoever sets the store up):
// Initialize hands the listener the configured products with their prices (a product the catalog
// lacks is not available; none at all fails the initialisation). A purchase is unpaid: it fails
// (OnPurchaseFailed, PaymentDeclined) unless a test's own call (PayNextPurchase) made the next one
// pay, and then ProcessPurchase runs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
	public enum ProductType { Consumable, NonConsumable, Subscription }
	public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }
	public enum PurchaseFailureReason { PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid, UserCancelled, PaymentDeclined, DuplicateTransaction, Unknown }
	public enum PurchaseProcessingResult { Complete, Pending }

	public interface IStoreListener
	{
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
		void OnInitializeFailed(InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
		void OnPurchaseFailed(Product i, PurchaseFailureReason p);
	}

	public interface IStoreController
	{
		ProductCollection products { get; }
		void InitiatePurchase(Product product);
	}

	public interface IExtensionProvider { T GetExtension<T>() where T : IStoreExtension; }
	public interface IStoreExtension { }
	public interface IAppleExtensions : IStoreExtension { void RestoreTransactions(Action<bool> callback); }
	public interface IStoreConfiguration { }
	public interface IGooglePlayConfiguration : IStoreConfiguration { void SetPublicKey(string key); }

	public static class GooglePlay { public const string Name = "GooglePlay"; }
	public static class AppleAppStore { public const string Name = "AppleAppStore"; }

	public class StandardPurchasingModule
	{
		public static StandardPurchasingModule Instance() { return new StandardPurchasingModule(); }
	}

	/// <summary>A product's id in each store.</summary>
	public class IDs : IEnumerable<KeyValuePair<string, string>>
	{
		readonly Dictionary<string, string> ids = new Dictionary<string, string>();

		public void Add(string id, params string[] stores) { foreach (string store in stores) ids[store] = id; }

		internal string For(string store, string fallback) { string id; return ids.TryGetValue(store, out id) ? id : fallback; }

		public IEnumerator<KeyValuePair<string, string>> GetEnumerator() { return ids.GetEnumerator(); }
		IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
	}

	public class ProductDefinition
	{
		public string id { get; internal set; }
		public string storeSpecificId { get; internal set; }
	}

	public class ProductMetadata
	{
		public string localizedPriceString { get; internal set; }
	}

	public class Product
	{
		public ProductDefinition definition { get; internal set; }
		public ProductMetadata metadata { get; internal set; }
		public bool availableToPurchase { get; internal set; }
	}

	public class ProductCollection
	{
		public Product[] all { get; internal set; }
		public Product WithID(string id) { return all.FirstOrDefault(p => p.definition.id == id); }
	}

	public class PurchaseEventArgs
	{
		public Product purchasedProduct { get; internal set; }
	}

	public class ConfigurationBuilder
	{
		internal readonly Store store = new Store();

		public static ConfigurationBuilder Instance(StandardPurchasingModule module) { return new ConfigurationBuilder(); }

		public T Configure<T>() where T : IStoreConfiguration { return (T)(object)store; }

		public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
		{
			string storeId = storeIDs.For(GooglePlay.Name, id);
			string price;
			bool listed = UnityPurchasing.Catalog.TryGetValue(storeId, out price);
			store.products.Add(new Product {
				definition = new ProductDefinition { id = id, storeSpecificId = storeId },
				metadata = new ProductMetadata { localizedPriceString = listed ? price : "" },
				availableToPurchase = listed,
			});
			return this;
		}
	}

	/// <summary>The store's side (not an IAP class): its products, and the purchase flow.</summary>
	class Store : IStoreController, IExtensionProvider, IAppleExtensions, IGooglePlayConfiguration
	{
		internal readonly List<Product> products = new List<Product>();
		internal IStoreListener listener;

		ProductCollection IStoreController.products { get { return new ProductCollection { all = products.ToArray() }; } }

		public void InitiatePurchase(Product product)
		{
			if (!UnityPurchasing.paysNext) { listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined); return; }
			UnityPurchasing.paysNext = false;
			listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
		}

		public T GetExtension<T>() where T : IStoreExtension { return (T)(object)this; }
		public void RestoreTransactions(Action<bool> callback) { callback(true); }
		public void SetPublicKey(string key) { }
	}

	public static class UnityPurchasing
	{
		/// <summary>The store's prices by store product id (the stand-in's catalog).</summary>
		public static readonly Dictionary<string, string> Catalog = new Dictionary<string, string>();

		internal static bool paysNext;

		/// <summary>Makes the next purchase pay (a test's own call; nothing in the game calls it).</summary>
		public static void PayNextPurchase() { paysNext = true; }

		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			Store store = builder.store;
			store.listener = listener;
			if (!store.products.Any(p => p.availableToPurchase)) { listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable); return; }
			listener.OnInitialized(store, store);
		}
	}
}
