/*
 * A deals-menu item button that buys, equips or unequips the Soomla virtual good named by item. A
 * tap plays a short press-down animation, and about 0.4 s later it acts on the inventory state.
 * The static triggerCloseMenu flag lets other code ask any instance to close the start-screen
 * menus.
 */
using UnityEngine;
using System.Collections;

namespace Soomla.Store.Example

{

	public class MenuDealsBtn1 : MonoBehaviour 
	{
		private bool clicked;
		public string item;
		public static bool triggerCloseMenu;
				private StartScreen startscreenScript;
					
		void Start () {
			// A button without an item name fails at startup.
			if(item == null) throw new System.Exception();
			clicked = false;
						startscreenScript = FindObjectOfType<StartScreen> ();
				}

				void Update()
				{
					if(triggerCloseMenu)
					{
						startscreenScript.closeMenus();
						triggerCloseMenu = false;
					}
				}

		void OnMouseUp()
		{

				// clicked stops repeat taps from starting a second coroutine until the current one
				// finishes.
				if(!clicked)
				{
					clicked = true;
					StartCoroutine(delayedMethod());
				}

		}
		
		IEnumerator delayedMethod() {


				Vector3 pos = gameObject.transform.position;
				pos.y -=0.05f;
				gameObject.transform.position =pos;

		   yield return new WaitForSeconds(0.2f);
				pos.y +=0.05f;
				pos.x = gameObject.transform.position.x;
				gameObject.transform.position=pos;
				yield return new WaitForSeconds(0.2f);
				{
						try{

							int balance = StoreInventory.GetItemBalance (item);
						// Unowned items are bought. If funds are short, the menus close and the
						// shop opens. An equipped beard is unequipped, while any other equipped
						// item just closes the menus. An owned but unequipped item is equipped.
						if(balance == 0){
						try{
							StoreInventory.BuyItem (item);
						}catch (InsufficientFundsException)
						{
							startscreenScript.closeMenus();
							startscreenScript.openShopMenu();
						}
						}else if (StoreInventory.IsVirtualGoodEquipped (item)){
							if(item == "beard")
								StoreInventory.UnEquipVirtualGood (item);
							else
								startscreenScript.closeMenus();
						}else
							StoreInventory.EquipVirtualGood (item);
				}
				catch (System.Exception e) {
						if (Debug.isDebugBuild) Debug.Log(e);
				}
				clicked = false;
		}

}
}
}
