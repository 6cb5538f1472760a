/*
 * A shop button that buys the Soomla item named by item after the same press animation, and only
 * when an internet connection is reported.
 */
using UnityEngine;
using System.Collections;

namespace Soomla.Store.Example
{
		
		public class MenuShopBtn1 : MonoBehaviour 
		{
				private bool clicked;
				public string item;
				
				// Use this for initialization
				void Start () {
				clicked = false;
				}

		
				void OnMouseUp()
				{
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
				try{
					if(InternetConnectivity.isInternetReady(true)){
					StoreInventory.BuyItem (item);	}
						
				}
				catch (System.Exception e) {
						if (Debug.isDebugBuild) Debug.Log(e);
				}finally
				{
						// The finally block resets clicked even when the purchase throws, so the
						// button stays usable.
						clicked = false;
				}
				
				}
		}
}
