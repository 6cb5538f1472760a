/*
 * Runs the title screen of scene 0. A tap or Space on the play area starts the game through
 * BirdMovement.started, taps on the two buttons slide the coin shop or the deals menu up into
 * view, and a tap outside both open menus closes them. Start subscribes the store event handlers
 * and initialises the store only on the first load, tracked by the static init flag; on later
 * loads it calls onSoomlaStoreInitialized directly to reapply coins and equipped goods. Store
 * events then keep the coin display, the cached coin prices and the equipment shown by AddonScript
 * up to date. Escape shows a fading quit hint, and a second Escape while it shows quits.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using GooglePlayGames;

namespace Soomla.Store.Example
{
	public class StartScreen : MonoBehaviour
	{

		/// <summary>
		/// Found by tag in Start; the fire button is shown when play starts and hidden while a menu
		/// is open.
		/// </summary>
		GameObject fireBtn;
		GameObject player;
		public GameObject addonBtn;
		public GameObject shopBtn;
		public GameObject addonMenu;
		public GameObject shopMenu;
		public GameObject menuPrice1;
		public GameObject menuPrice2;
		public GameObject menuPrice3;
		public GameObject menuPrice4;
		public Sprite dealGunDefault;
		public Sprite dealGunGolden;
		public Sprite dealGunAK47;
		public Sprite dealGunMG;
		public Sprite dealGunMachine;
		public Sprite dealGlassesDefault;
		public Sprite dealGlassesSilver;
		public Sprite dealBeard;
		public GameObject sprQuit;
		/// <summary>
		/// True while either menu is open. Update uses it to choose between starting play and
		/// closing menus, and closeMenus uses it to decide whether to stop the billing service.
		/// </summary>
		private bool inShop;
		private int coins;
		/// <summary>
		/// Set by MoveTowardsTarget: true once the object it last moved is within 0.1 units of its
		/// target. FixedUpdate moves the addon menu last, so this reflects that menu.
		/// </summary>
		bool animReady;
		/// <summary>
		/// Requests the slide-in; cleared once the menus arrive and their child colliders are
		/// enabled.
		/// </summary>
		bool animStartForDefaultMenu;
		private ScoreCoin scoreCoin;
		/// <summary>
		/// Static, so it survives scene reloads and the handlers are added and the store
		/// initialised once per process.
		/// </summary>
		public static bool init = false;
		private AddonScript addonScript;

		private bool showQuitMsg;
		/// <summary>
		/// Time.time at which the quit hint expires; 0 means no hint is showing.
		/// </summary>
		private float endTime;

		public void Start ()
		{
			addonScript = Camera.main.GetComponent<AddonScript> ();
			changeStateOfRenderer (true);

			Intro.showBanner ();

			fireBtn = GameObject.FindGameObjectWithTag ("Fire");
			player = GameObject.FindGameObjectWithTag ("Player");
			scoreCoin = GameObject.FindGameObjectWithTag ("credit").GetComponent<ScoreCoin> ();
			scoreCoin.initAll ();
			sprQuit = GameObject.FindGameObjectWithTag ("quit");
			sprQuit.renderer.enabled = false;

			// On reloads the store is already set up, so the refresh its initialised event would
			// trigger is run directly.
			if (!init) {
				init = true;
				initShop ();
			} else {
				onSoomlaStoreInitialized ();
			}

			inShop = false;
		}
			
		private void Update ()
		{
			if (Application.loadedLevel == 0) {
				// Taps only count before the game has started and while time runs at normal speed.
				if (!BirdMovement.started && Time.timeScale == 1) {
					if (Input.GetKeyDown (KeyCode.Space) || Input.GetMouseButtonDown (0)) {

						Vector3 worldPoint = Camera.main.ScreenToWorldPoint (Input.mousePosition);

						if (shopBtn.collider2D.OverlapPoint (new Vector2 (worldPoint.x, worldPoint.y))) {
							openShopMenu ();
						} else if (addonBtn.collider2D.OverlapPoint (new Vector2 (worldPoint.x, worldPoint.y))) {
							openDealMenu ();
						} else if (!inShop) {
							BirdMovement.started = true;
							fireBtn.renderer.enabled = true;
							changeStateOfRenderer (false);

							Intro.hideBanner ();
						} else {
							// A tap inside either menu is left to that menu's own buttons; only a
							// tap outside both closes them.
							if (!shopMenu.collider2D.OverlapPoint (new Vector2 (worldPoint.x, worldPoint.y)) && !addonMenu.collider2D.OverlapPoint (new Vector2 (worldPoint.x, worldPoint.y))) {
								closeMenus ();
							}
						}
					}
				}

				// The first Escape shows the hint for 1.5 seconds; a second Escape while
				// showQuitMsg is still true quits.
				if (Input.GetKeyDown (KeyCode.Escape)) {
					if (showQuitMsg) {
						Application.Quit ();
					} else {
						showQuitMsg = true;
						sprQuit.renderer.enabled = true;
						endTime = Time.time + 1.5f;
					}
				}

				// Alpha stays 1 for the first 0.5 seconds and then follows the remaining time;
				// with 0.6 s left, alpha is 0.6. Below 0.2 s the hint is hidden and the state
				// reset, so a later Escape starts over.
				if (endTime > 0) {
					float time = endTime - Time.time;
					float alpha = 0;

					if (time > 1) {
						alpha = 1;
					} else if (alpha < 0) {
						alpha = 0;
					} else {
						alpha = time;
					}

					sprQuit.renderer.material.color = new Color (1f, 1f, 1f, alpha);
			
					if (time < 0.2f) {
						sprQuit.renderer.enabled = false;
						endTime = 0;
						showQuitMsg = false;
					}
				}
			}
		}

		private void FixedUpdate ()
		{
			if (Application.loadedLevel == 0) {
				// Both menus slide toward y 0 each physics step until they arrive.
				if (animStartForDefaultMenu && inShop) {
					MoveTowardsTarget (shopMenu, 0);
					MoveTowardsTarget (addonMenu, 0);

					if (animReady) {
						// Menu buttons get their colliders only after the slide ends, so they
						// cannot be hit while moving.
						changeColliderStateFromChildren (addonMenu, true);
						changeColliderStateFromChildren (shopMenu, true);

						animStartForDefaultMenu = false;
						animReady = false;
					}
				}
			}
		}

		private void changeColliderStateFromChildren (GameObject obj, bool state)
		{
			// Only children that carry a SpriteRenderer are visited, and those without a 2D
			// collider are skipped.
			SpriteRenderer[] childs = obj.GetComponentsInChildren<SpriteRenderer> ();
			foreach (SpriteRenderer child in childs) {
				if (child.collider2D != null) {
					child.collider2D.enabled = state;
				}
			}
		}

		public void openShopMenu ()
		{
			//only start the store if user is in menu
			SoomlaStore.StartIabServiceInBg ();

			// Hides the title sprites and blocks taps on the player and the three buttons before
			// the menu appears.
			changeStateOfRenderer (false);
			player.collider2D.enabled = false;
			shopMenu.SetActive (true);
			shopBtn.collider2D.enabled = false;
			addonBtn.collider2D.enabled = false;
			fireBtn.collider2D.enabled = false;
			fireBtn.renderer.enabled = false;

			// Prices come from PlayerPrefs as cached by onMarketItemsRefreshFinished; before any
			// refresh the labels show PlayerPrefs' default.
			menuPrice1.GetComponent<TextMesh> ().text = PlayerPrefs.GetString ("priceAndCurrency1");
			menuPrice2.GetComponent<TextMesh> ().text = PlayerPrefs.GetString ("priceAndCurrency2");
			menuPrice3.GetComponent<TextMesh> ().text = PlayerPrefs.GetString ("priceAndCurrency3");
			menuPrice4.GetComponent<TextMesh> ().text = PlayerPrefs.GetString ("priceAndCurrency4");

			inShop = true;

			// FixedUpdate picks this up and slides the menu in.
			animStartForDefaultMenu = true;
			Camera.main.audio.PlayOneShot (Resources.Load<AudioClip> ("swooshing"));
		}

		public void openDealMenu ()
		{
			changeStateOfRenderer (false);
			player.collider2D.enabled = false;
			addonMenu.SetActive (true);
			shopBtn.collider2D.enabled = false;
			addonBtn.collider2D.enabled = false;
			fireBtn.collider2D.enabled = false;
			fireBtn.renderer.enabled = false;
	
			// A deal button gets its alternate sprite only when its good has a balance of exactly
			// 1; a balance of 0 or more than 1 leaves the button's sprite as it is. The buttons
			// are looked up by tag on every open.
			foreach (VirtualGood good in StoreInfo.Goods) {
				if (StoreInventory.GetItemBalance (good.ItemId) == 1) {
					switch (good.ItemId) {
					case "defaultglass":
						GameObject.FindGameObjectWithTag ("DealsBtn1").GetComponent<SpriteRenderer> ().sprite = dealGlassesDefault;
						break;
					case "defaultgun":
						GameObject.FindGameObjectWithTag ("DealsBtn2").GetComponent<SpriteRenderer> ().sprite = dealGunDefault;
						break;
					case "beard":
						GameObject.FindGameObjectWithTag ("DealsBtn3").GetComponent<SpriteRenderer> ().sprite = dealBeard;
						break;
					case "glass":
						GameObject.FindGameObjectWithTag ("DealsBtn4").GetComponent<SpriteRenderer> ().sprite = dealGlassesSilver;
						break;
					case "goldengun":
						GameObject.FindGameObjectWithTag ("DealsBtn5").GetComponent<SpriteRenderer> ().sprite = dealGunGolden;
						break;
					case "ak47":
						GameObject.FindGameObjectWithTag ("DealsBtn6").GetComponent<SpriteRenderer> ().sprite = dealGunAK47;
						break;
					case "mg":
						GameObject.FindGameObjectWithTag ("DealsBtn7").GetComponent<SpriteRenderer> ().sprite = dealGunMG;
						break;
					case "machine":
						GameObject.FindGameObjectWithTag ("DealsBtn8").GetComponent<SpriteRenderer> ().sprite = dealGunMachine;
						break;
					}
				}
			}
			inShop = true;

			animStartForDefaultMenu = true;
			Camera.main.audio.PlayOneShot (Resources.Load<AudioClip> ("swooshing"));
		}

		public void closeMenus ()
		{
			// Disables the menu children's colliders before deactivating them. Both menus go back
			// to y -3, so the next open slides up from there and re-enables the colliders only on
			// arrival.
			changeStateOfRenderer (true);

			//because if we close without opening the menu we get an error
			if (inShop) {
				try {
					SoomlaStore.StopIabServiceInBg ();
				} catch (Exception e) {
					Debug.LogError (e);
				}
			}
			player.collider2D.enabled = true;

			changeColliderStateFromChildren (addonMenu, false);
			changeColliderStateFromChildren (shopMenu, false);

			shopMenu.SetActive (false);
			addonMenu.SetActive (false);

			addonBtn.collider2D.enabled = true;
			shopBtn.collider2D.enabled = true;
			fireBtn.collider2D.enabled = true;
			fireBtn.renderer.enabled = true;

			Vector3 shopMenuPos = shopMenu.transform.position;
			Vector3 addonMenuPos = addonMenu.transform.position;
			shopMenuPos.y = -3f;
			addonMenuPos.y = -3f;
			shopMenu.transform.position = shopMenuPos;
			addonMenu.transform.position = addonMenuPos;

			inShop = false;
		}

		/// <summary>
		/// Toggles every SpriteRenderer under this object except on objects whose names start with
		/// addonMenu or shop, which SetActive governs instead.
		/// </summary>
		private void changeStateOfRenderer (bool state)
		{
			SpriteRenderer[] childs = GetComponentsInChildren<SpriteRenderer> ();
			foreach (SpriteRenderer child in childs) {
				if (!child.gameObject.name.StartsWith ("addonMenu") && !child.gameObject.name.StartsWith ("shop")) {
					child.enabled = state;
				}
			}
		}
	
		public void initShop ()
		{
			//register the needed events from the store.
			StoreEvents.OnSoomlaStoreInitialized += onSoomlaStoreInitialized;
			// Each handler is added once, guarded by the static init flag in Start.
			StoreEvents.OnItemPurchased += onItemPurchased;
			StoreEvents.OnGoodEquipped += onGoodEquipped;
			StoreEvents.OnGoodUnEquipped += onGoodUnEquipped;
			StoreEvents.OnMarketItemsRefreshFinished += onMarketItemsRefreshFinished;
			StoreEvents.OnCurrencyBalanceChanged += onCurrencyBalanceChanged;
			StoreEvents.OnUnexpectedErrorInStore += onUnexpectedErrorInStore;

			//initializes the store with the shop assets.
			SoomlaStore.Initialize (new Shop ());

		}

		public void onUnexpectedErrorInStore (string message)
		{
			new MobileNativeMessage ("Problem", "Problem communicating with the Google Play Store.");
		}

		/// <summary>
		/// A purchased good is equipped if it belongs to any of the three shop categories; each
		/// check looks its category up again.
		/// </summary>
		public void onItemPurchased (PurchasableVirtualItem pvi, string payload)
		{
			// A currency pack has no category, so only goods go on to be equipped.
			if (pvi is VirtualCurrencyPack) {
				return;
			}

			if (Shop.GLASSES_CATEGORY.Name == StoreInfo.GetCategoryForVirtualGood (pvi.ItemId).Name) {
				StoreInventory.EquipVirtualGood (pvi.ItemId);
			}

			if (Shop.GUNS_CATEGORY.Name == StoreInfo.GetCategoryForVirtualGood (pvi.ItemId).Name) {
				StoreInventory.EquipVirtualGood (pvi.ItemId);
			}

			if (Shop.OTHER_CATEGORY.Name == StoreInfo.GetCategoryForVirtualGood (pvi.ItemId).Name) {
				StoreInventory.EquipVirtualGood (pvi.ItemId);
			}

		}

		public void onCurrencyBalanceChanged (VirtualCurrency virtualCurrency, int balance, int amountAdded)
		{
			// The new balance goes straight to the coin display; amountAdded is not used.
			updateCoins (balance);
		}

		/// <summary>
		/// Routes an item id to the AddonScript method for its category: glasses, guns, or the
		/// other category handled as the beard. An id in none of them changes nothing.
		/// </summary>
		private void changeItems (string itemId)
		{
			if (Shop.GLASSES_CATEGORY.Name == StoreInfo.GetCategoryForVirtualGood (itemId).Name) {
				addonScript.changeGlasses (itemId);
			} else if (Shop.GUNS_CATEGORY.Name == StoreInfo.GetCategoryForVirtualGood (itemId).Name) {
				addonScript.changeGun (itemId);
			} else if (Shop.OTHER_CATEGORY.Name == StoreInfo.GetCategoryForVirtualGood (itemId).Name) {
				addonScript.changeBeard (itemId);
			}
		}

		public void onGoodEquipped (EquippableVG good)
		{
			// Updates the player's look for the equipped good before flagging the deals menu.
			changeItems (good.ItemId);
			
			//made for the case when you equiped a new stuff for default and it should reload the sprite because of removing the old stuff
			MenuDealsBtn1.triggerCloseMenu = true;

		}

		/// <summary>
		/// Only goods in the other category are reset on unequip; glasses and guns keep their
		/// current look.
		/// </summary>
		public void onGoodUnEquipped (EquippableVG good)
		{
			//only for the beard
			if (Shop.OTHER_CATEGORY.Name == StoreInfo.GetCategoryForVirtualGood (good.ItemId).Name) {
				addonScript.changeBeard (null);

				//made for the case when you unequiped the stuff for default and it should reload the sprite
				MenuDealsBtn1.triggerCloseMenu = true;
			}
		}

		/// <summary>
		/// Runs on the store's initialised event the first time and directly from Start afterwards.
		/// It refreshes the coin count, grants each default item through BuyItem when its balance
		/// is 0, and then reapplies every equipped good's appearance.
		/// </summary>
		public void onSoomlaStoreInitialized ()
		{

			loadCurrentCoins ();

			//check if the user has the default glass, if not it will give it to him
			if (StoreInventory.GetItemBalance ("defaultglass") == 0) {
				StoreInventory.BuyItem ("defaultglass");
			}
		
			//check if the user has the default gun, if not it will give it to him
			if (StoreInventory.GetItemBalance ("defaultgun") == 0) {
				StoreInventory.BuyItem ("defaultgun");
			}

			//equiping the stuffs
			foreach (VirtualGood good in StoreInfo.Goods) {
				//equiping the virtual goods
				if (StoreInventory.IsVirtualGoodEquipped (good.ItemId)) {
					changeItems (good.ItemId);
				}
			}

		}

		/// <summary>
		/// Looks up the ScoreCoin by tag on each call instead of using the field set in Start.
		/// </summary>
		private void updateCoins (int coin)
		{
			GameObject.FindGameObjectWithTag ("credit").GetComponent<ScoreCoin> ().doScoreCoin (coin);
		}

		private void loadCurrentCoins ()
		{
			coins = StoreInventory.GetItemBalance ("coin");
			updateCoins (coins);
		}

		/// <summary>
		/// Maps the four coin product ids to the four PlayerPrefs keys that openShopMenu reads; any
		/// other product is ignored.
		/// </summary>
		public void onMarketItemsRefreshFinished (List<MarketItem> marketItems)
		{
			foreach (MarketItem m in marketItems) {
				switch (m.ProductId) {
				case "coin_75":
					PlayerPrefs.SetString ("priceAndCurrency1", m.MarketPriceAndCurrency);
					break;
				case "coin_250":
					PlayerPrefs.SetString ("priceAndCurrency2", m.MarketPriceAndCurrency);
					break;
				case "coin_500":
					PlayerPrefs.SetString ("priceAndCurrency3", m.MarketPriceAndCurrency);
					break;
				case "coin_1500":
					PlayerPrefs.SetString ("priceAndCurrency4", m.MarketPriceAndCurrency);
					break;
				}
			}
		}

		/// <summary>
		/// Moves obj in a straight line toward its own x, posY and z -5 at 10 units per second of
		/// Time.deltaTime. From y -3 with z already -5, a 0.02 s step raises it by 0.2, so it
		/// arrives after about 15 steps. Within 0.1 units it stops without snapping to the exact
		/// target and sets animReady.
		/// </summary>
		private void MoveTowardsTarget (GameObject obj, float posY)
		{
			float speed = 10;
		
			Vector3 targetPosition = new Vector3 (obj.transform.position.x, posY, -5);
			Vector3 currentPos = obj.transform.position;
			if (Vector3.Distance (currentPos, targetPosition) > 0.1f) {
				animReady = false;
				Vector3 directionOfTravel = targetPosition - currentPos;
				directionOfTravel.Normalize ();
				obj.transform.Translate (
					(directionOfTravel.x * speed * Time.deltaTime),
					(directionOfTravel.y * speed * Time.deltaTime),
					(directionOfTravel.z * speed * Time.deltaTime),
					Space.World);
			} else {
				animReady = true;
			}
		}
	}
}
