/*
 * Shows a free-coin button while unused free coins remain. The count is persisted in PlayerPrefs
 * and starts at 4 if no value is stored. The count decides whether the button is hidden or placed
 * at one of two spots. The static freeCoin call grants 10 coins and sets a flag that the next
 * Update uses to reposition the button.
 */
using UnityEngine;

public class FreeCoin : MonoBehaviour {

	private static int freeCoins = 0;
	/// <summary>
	/// Static, so the first instance whose Update runs consumes the request.
	/// </summary>
	private static bool changePos = false;

	// Use this for initialization
	void Start () {
		freeCoins = PlayerPrefs.GetInt("freeCoins",4);
				changePosFreeCoins();
	}
		
	private void changePosFreeCoins(){
		// With 3 remaining the button sits at one spot, with any other positive count at another,
		// and at 0 or below it is hidden.
		if (freeCoins > 0) {
			if (freeCoins == 3) {
				Vector3 temp = transform.localPosition;
				temp.x = -3.3f;
				temp.y = 2.23f;
				temp.z = -17;
				transform.localPosition = temp;
				gameObject.SetActive(true);		
			}else{
				Vector3 temp = transform.localPosition;
				temp.x = -2.52f;
				temp.y = 3.54f;
				temp.z = -17;
				transform.localPosition = temp;
				gameObject.SetActive(true);	}
		} else
			gameObject.SetActive(false);
		}


	// Update is called once per frame
	void Update () {

		if (changePos) {
			changePosFreeCoins();
			changePos = false;}

	}

	/// <summary>
	/// Id 0 pays out only while the stored count is exactly 3. Id 1 pays out at any positive count.
	/// Either way the count drops by one, is saved, and the button is repositioned on the next
	/// Update.
	/// </summary>
	public static void freeCoin(int id){
		if(freeCoins > 0){

			freeCoins = PlayerPrefs.GetInt("freeCoins",4);
			if(freeCoins == 3 && id == 0){

				freeCoins--;
				//Coins won
				Soomla.Store.StoreInventory.GiveItem("coin",10);
				PlayerPrefs.SetInt("freeCoins", freeCoins);
				changePos = true;
			}else
				if (id == 1) {

					freeCoins--;
					Soomla.Store.StoreInventory.GiveItem("coin",10);
					PlayerPrefs.SetInt("freeCoins", freeCoins);
					changePos = true;
			}
	}
}
}
