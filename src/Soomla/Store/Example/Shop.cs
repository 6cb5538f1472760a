using UnityEngine;
using System.Collections.Generic;

namespace Soomla.Store.Example {
/// <summary>
/// Store definition: coin currency, four real-money coin packs, equippable goods bought with coins,
/// and their categories.
/// </summary>
public class Shop : IStoreAssets {

	/** Static Final Members **/
	/// <summary>
	/// Item ids are store keys; PlantScript gives coins by the literal "coin", which must match
	/// COIN_CURRENCY_ITEM_ID.
	/// </summary>
	public const string COIN_CURRENCY_ITEM_ID  = "coin";
	public const string _75_COIN_PACK_PRODUCT_ID  = "coin_75";
	public const string _250_COIN_PACK_PRODUCT_ID  = "coin_250";
	public const string _500_COIN_PACK_PRODUCT_ID  = "coin_500";
	public const string _1500_COIN_PACK_PRODUCT_ID  = "coin_1500";
	public const string DEFAULTGLASS_ITEM_ID  = "defaultglass";
	public const string GLASS_ITEM_ID  = "glass";
	public const string DEFAULTGUN_ITEM_ID  = "defaultgun";
	public const string GOLDENGUN_ITEM_ID  = "goldengun";
	public const string AK47_ITEM_ID  = "ak47";
	public const string MG_ITEM_ID  = "mg";
	public const string GODMODE_ITEM_ID  = "godmode";
	public const string MACHINE_ITEM_ID  = "machine";
	public const string BEARD_ITEM_ID  = "beard";
	

	/** Virtual Currencies **/
	
	public static VirtualCurrency COIN_CURRENCY = new VirtualCurrency(
			"Coins",												// name
			"Coin Currency",										// description
			COIN_CURRENCY_ITEM_ID									// item id
	);
	
	
	/** Virtual Currency Packs **/
	
	public static VirtualCurrencyPack _75_COIN_PACK = new VirtualCurrencyPack(
			"75 Coins",														// name
			"Buy 75 Coins",													// description
			_75_COIN_PACK_PRODUCT_ID,										// item id
			75,																// number of currencies in the pack
			COIN_CURRENCY_ITEM_ID,											// the currency associated with this pack
			new PurchaseWithMarket(_75_COIN_PACK_PRODUCT_ID, 0.99)// purchase type 
	);
	
	public static VirtualCurrencyPack _250_COIN_PACK = new VirtualCurrencyPack(
			"250 Coins",														// name
			"Buy 250 Coins",													// description
			_250_COIN_PACK_PRODUCT_ID,										// item id
			250,																// number of currencies in the pack
			COIN_CURRENCY_ITEM_ID,											// the currency associated with this pack
			new PurchaseWithMarket(_250_COIN_PACK_PRODUCT_ID, 2.99)// purchase type 
	);
	
	public static VirtualCurrencyPack _500_COIN_PACK = new VirtualCurrencyPack(
			"500 Coins",														// name
			"Buy 500 Coins",													// description
			_500_COIN_PACK_PRODUCT_ID,										// item id
			500,																// number of currencies in the pack
			COIN_CURRENCY_ITEM_ID,											// the currency associated with this pack
			new PurchaseWithMarket(_500_COIN_PACK_PRODUCT_ID, 4.99)// purchase type 
	);	
	public static VirtualCurrencyPack _1500_COIN_PACK = new VirtualCurrencyPack(
			"1500 Coins",														// name
			"Buy 1500 Coins",													// description
			_1500_COIN_PACK_PRODUCT_ID,										// item id
			1500,																// number of currencies in the pack
			COIN_CURRENCY_ITEM_ID,											// the currency associated with this pack
			new PurchaseWithMarket(_1500_COIN_PACK_PRODUCT_ID, 10.99)// purchase type 
	);

	/** Virtual Goods **/

	public static VirtualGood DEFAULTGLASS_GOOD = new EquippableVG(
			EquippableVG.EquippingModel.CATEGORY,								// equipping model
			"Black Glass",														// name
			"New Glass",												// description
			DEFAULTGLASS_ITEM_ID,									// item id
				new PurchaseWithVirtualItem(COIN_CURRENCY_ITEM_ID, 0)			// the way this virtual good is purchased
	);


	public static VirtualGood DEFAULTGUN_GOOD = new EquippableVG(
			EquippableVG.EquippingModel.CATEGORY,								// equipping model
			"Default Gun",														// name
			"Default Gun",												// description
			DEFAULTGUN_ITEM_ID,									// item id
			new PurchaseWithVirtualItem(COIN_CURRENCY_ITEM_ID, 0)			// the way this virtual good is purchased
	);

	public static VirtualGood BEARD_GOOD = new EquippableVG(
			EquippableVG.EquippingModel.CATEGORY,								// equipping model
			"Beard",														// name
			"New Beard",												// description
			BEARD_ITEM_ID,									// item id
			new PurchaseWithVirtualItem(COIN_CURRENCY_ITEM_ID, 25)		// the way this virtual good is purchased
	);


	
	public static VirtualGood GLASS_GOOD = new EquippableVG(
			EquippableVG.EquippingModel.CATEGORY,								// equipping model
			"Glass",														// name
			"New Glass",												// description
			GLASS_ITEM_ID,																// item id
			new PurchaseWithVirtualItem(COIN_CURRENCY_ITEM_ID, 50)				// the way this virtual good is purchased
	);


	public static VirtualGood GOLDENGUN_GOOD = new EquippableVG(
			EquippableVG.EquippingModel.CATEGORY,								// equipping model
			"Golden Gun",														// name
			"New Golden Gun",												// description
			GOLDENGUN_ITEM_ID,									// item id
			new PurchaseWithVirtualItem(COIN_CURRENCY_ITEM_ID, 100)				// the way this virtual good is purchased
	);
	
	public static VirtualGood AK47_GOOD = new EquippableVG(
			EquippableVG.EquippingModel.CATEGORY,								// equipping model
			"AK47 Gun",														// name
			"New Gun AK47",												// description
			AK47_ITEM_ID,									// item id
			new PurchaseWithVirtualItem(COIN_CURRENCY_ITEM_ID, 250)				// the way this virtual good is purchased
	);
	
	public static VirtualGood MG_GOOD = new EquippableVG(
			EquippableVG.EquippingModel.CATEGORY,								// equipping model
			"MG Gun",														// name
			"New Gun MG",												// description
			MG_ITEM_ID,									// item id
			new PurchaseWithVirtualItem(COIN_CURRENCY_ITEM_ID, 500)				// the way this virtual good is purchased
	);
	
	public static VirtualGood MACHINE_GOOD = new EquippableVG(
			EquippableVG.EquippingModel.CATEGORY,								// equipping model
			"Machine Gun",														// name
			"New Machine Gun",										// description
			MACHINE_ITEM_ID,									// item id
			new PurchaseWithVirtualItem(COIN_CURRENCY_ITEM_ID, 1000)				// the way this virtual good is purchased
	);

	/** Virtual Categories **/
	public static VirtualCategory GLASSES_CATEGORY = new VirtualCategory(
			"Glasses", new List<string>(new string[] { DEFAULTGLASS_ITEM_ID, GLASS_ITEM_ID})
	);
	
	
	public static VirtualCategory GUNS_CATEGORY = new VirtualCategory(
			"Guns", new List<string>(new string[] { DEFAULTGUN_ITEM_ID, GOLDENGUN_ITEM_ID, AK47_ITEM_ID, MG_ITEM_ID, MACHINE_ITEM_ID})
	);



	public static VirtualCategory OTHER_CATEGORY = new VirtualCategory(
			"Others", new List<string>(new string[] { BEARD_ITEM_ID })
	);
	

	/** IStoreAssets implementation **/
	
	public int GetVersion() {
		// Version of these asset definitions as reported to the store.
		return 0;
	}
	
	public VirtualCurrency[] GetCurrencies() {
		return new VirtualCurrency[]{COIN_CURRENCY};
	}
	
	public VirtualGood[] GetGoods() {
		// Every good defined above must be listed here to be registered.
		return new VirtualGood[]{ DEFAULTGLASS_GOOD, GLASS_GOOD,DEFAULTGUN_GOOD, BEARD_GOOD, GOLDENGUN_GOOD, AK47_GOOD, MG_GOOD, MACHINE_GOOD};
	}
	
	public VirtualCurrencyPack[] GetCurrencyPacks() {
		return new VirtualCurrencyPack[]{ _75_COIN_PACK, _250_COIN_PACK,_500_COIN_PACK, _1500_COIN_PACK };
	}
	
	public VirtualCategory[] GetCategories() {
		return new VirtualCategory[]{ GLASSES_CATEGORY, GUNS_CATEGORY,OTHER_CATEGORY };
	}
}
}
