// Stand-in for the Soomla store plug-in: store info, inventory in PlayerPrefs, events, fake billing.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace Soomla.Store {

	public static class StoreEvents {
		public static Action OnSoomlaStoreInitialized;
		public static Action<PurchasableVirtualItem, string> OnItemPurchased;
		public static Action<EquippableVG> OnGoodEquipped, OnGoodUnEquipped;
		public static Action<List<MarketItem>> OnMarketItemsRefreshFinished;
		public static Action<VirtualCurrency, int, int> OnCurrencyBalanceChanged;
		public static Action<string> OnUnexpectedErrorInStore;
	}

	public static class StoreInfo {
		public static List<VirtualGood> Goods = new List<VirtualGood>();
		internal static VirtualCurrencyPack[] Packs = new VirtualCurrencyPack[0];
		static VirtualCategory[] categories = new VirtualCategory[0];
		static Dictionary<string, VirtualItem> items = new Dictionary<string, VirtualItem>();

		internal static void SetAssets(IStoreAssets assets) {
			Goods = new List<VirtualGood>(assets.GetGoods());
			Packs = assets.GetCurrencyPacks();
			categories = assets.GetCategories();
			items.Clear();
			foreach (VirtualItem i in assets.GetCurrencies()) items[i.ItemId] = i;
			foreach (VirtualItem i in Goods) items[i.ItemId] = i;
			foreach (VirtualItem i in Packs) items[i.ItemId] = i;
		}

		internal static VirtualItem GetItem(string itemId) { return items[itemId]; } // throws for unknown ids

		public static VirtualCategory GetCategoryForVirtualGood(string itemId) {
			foreach (VirtualCategory c in categories)
				if (c.GoodItemIds.Contains(itemId)) return c;
			return null;
		}
	}

	public static class StoreInventory {
		public static int GetItemBalance(string itemId) { return PlayerPrefs.GetInt("soomla.balance." + itemId); }

		public static void GiveItem(string itemId, int amount) {
			VirtualItem item = StoreInfo.GetItem(itemId);
			int balance = GetItemBalance(itemId) + amount;
			PlayerPrefs.SetInt("soomla.balance." + itemId, balance);
			if (item is VirtualCurrency) StoreEvents.OnCurrencyBalanceChanged?.Invoke((VirtualCurrency)item, balance, amount);
		}

		public static void BuyItem(string itemId) {
			PurchasableVirtualItem item = (PurchasableVirtualItem)StoreInfo.GetItem(itemId);
			PurchaseWithVirtualItem price = item.PurchaseType as PurchaseWithVirtualItem;
			if (price != null) {
				if (GetItemBalance(price.TargetItemId) < price.Amount) throw new InsufficientFundsException();
				GiveItem(price.TargetItemId, -price.Amount);
				GiveItem(itemId, 1);
				StoreEvents.OnItemPurchased?.Invoke(item, "");
				return;
			}
			// Market purchases never reach a store here: unless MarketPaysForTests is set, the
			// purchase fails through OnUnexpectedErrorInStore, whereas the real Soomla hands
			// market items to the platform's billing flow.
			string productId = ((PurchaseWithMarket)item.PurchaseType).MarketItem.ProductId;
			Console.WriteLine("billing " + productId + (SoomlaStore.MarketPaysForTests ? " paid" : " unpaid"));
			if (!SoomlaStore.MarketPaysForTests) {
				StoreEvents.OnUnexpectedErrorInStore?.Invoke("Purchase of " + productId + " not paid");
				return;
			}
			VirtualCurrencyPack pack = (VirtualCurrencyPack)item;
			GiveItem(pack.CurrencyItemId, pack.CurrencyAmount);
			StoreEvents.OnItemPurchased?.Invoke(item, "");
		}

		public static bool IsVirtualGoodEquipped(string itemId) { return PlayerPrefs.GetInt("soomla.equipped." + itemId) == 1; }

		static void SetEquipped(string itemId, bool on) {
			EquippableVG good = (EquippableVG)StoreInfo.GetItem(itemId);
			PlayerPrefs.SetInt("soomla.equipped." + itemId, on ? 1 : 0);
			(on ? StoreEvents.OnGoodEquipped : StoreEvents.OnGoodUnEquipped)?.Invoke(good);
		}

		public static void EquipVirtualGood(string itemId) {
			VirtualCategory category = StoreInfo.GetCategoryForVirtualGood(itemId);
			if (category != null)
				foreach (string other in category.GoodItemIds)
					if (other != itemId && IsVirtualGoodEquipped(other)) SetEquipped(other, false);
			SetEquipped(itemId, true);
		}

		public static void UnEquipVirtualGood(string itemId) { SetEquipped(itemId, false); }
	}

	public static class SoomlaStore {
		public static bool MarketPaysForTests = false; // test hook; the game never sets it

		public static void Initialize(IStoreAssets assets) {
			StoreInfo.SetAssets(assets);
			StoreEvents.OnSoomlaStoreInitialized?.Invoke();
		}

		public static void StartIabServiceInBg() {
			Console.WriteLine("billing started");
			List<MarketItem> marketItems = new List<MarketItem>();
			foreach (VirtualCurrencyPack pack in StoreInfo.Packs) {
				MarketItem m = (pack.PurchaseType as PurchaseWithMarket)?.MarketItem;
				if (m == null) continue;
				// Prices are formatted locally as dollars with two decimals, so 0.99 gives
				// "$0.99"; the real store fills this field from the market's own price string.
				m.MarketPriceAndCurrency = "$" + m.Price.ToString("0.00", CultureInfo.InvariantCulture);
				marketItems.Add(m);
			}
			StoreEvents.OnMarketItemsRefreshFinished?.Invoke(marketItems);
		}

		public static void StopIabServiceInBg() { Console.WriteLine("billing stopped"); }
	}
}
