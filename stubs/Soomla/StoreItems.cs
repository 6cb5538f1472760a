// Stand-in for the Soomla store plug-in: item, purchase-type and category definitions.
using System;
using System.Collections.Generic;

namespace Soomla.Store {

	public interface IStoreAssets {
		int GetVersion();
		VirtualCurrency[] GetCurrencies();
		VirtualGood[] GetGoods();
		VirtualCurrencyPack[] GetCurrencyPacks();
		VirtualCategory[] GetCategories();
	}

	public abstract class VirtualItem {
		public string Name, Description, ItemId;
	}

	public abstract class PurchasableVirtualItem : VirtualItem {
		public PurchaseType PurchaseType;
	}

	public class VirtualCurrency : VirtualItem {
		public VirtualCurrency(string name, string description, string itemId) {
			Name = name; Description = description; ItemId = itemId;
		}
	}

	public class VirtualCurrencyPack : PurchasableVirtualItem {
		public int CurrencyAmount;
		public string CurrencyItemId;
		public VirtualCurrencyPack(string name, string description, string itemId, int currencyAmount, string currencyItemId, PurchaseType purchaseType) {
			Name = name; Description = description; ItemId = itemId; PurchaseType = purchaseType;
			CurrencyAmount = currencyAmount; CurrencyItemId = currencyItemId;
		}
	}

	public abstract class VirtualGood : PurchasableVirtualItem {}

	public class EquippableVG : VirtualGood {
		public enum EquippingModel { CATEGORY }
		/// <summary>
		/// The equipping model is ignored here, and EquipVirtualGood always unequips the other
		/// goods in the category, whereas the real Soomla applies the model passed in.
		/// </summary>
		public EquippableVG(EquippingModel equippingModel, string name, string description, string itemId, PurchaseType purchaseType) {
			Name = name; Description = description; ItemId = itemId; PurchaseType = purchaseType;
		}
	}

	public abstract class PurchaseType {}

	public class PurchaseWithMarket : PurchaseType {
		public MarketItem MarketItem;
		public PurchaseWithMarket(string productId, double price) { MarketItem = new MarketItem(productId, price); }
	}

	public class PurchaseWithVirtualItem : PurchaseType {
		public string TargetItemId;
		public int Amount;
		public PurchaseWithVirtualItem(string targetItemId, int amount) { TargetItemId = targetItemId; Amount = amount; }
	}

	public class MarketItem {
		public string ProductId, MarketPriceAndCurrency;
		public double Price;
		public MarketItem(string productId, double price) { ProductId = productId; Price = price; }
	}

	public class VirtualCategory {
		public string Name;
		public List<string> GoodItemIds;
		public VirtualCategory(string name, List<string> goodItemIds) { Name = name; GoodItemIds = goodItemIds; }
	}

	public class InsufficientFundsException : Exception {}
}
