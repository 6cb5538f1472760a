using UnityEngine;

public class Buttons : MonoBehaviour {
		
		GameObject bullet;
		public GUISkin customSkin;

		/// <summary>
		/// GUI.skin applies only within the current OnGUI call, so it is set on every call.
		/// </summary>
		void OnGUI()
		{

				GUI.skin = customSkin;
		   
		}



		void Start()
		{
		/* Required to keep touching more than 1 button at the same time */
				GUIUtility.hotControl = 0; 
		}
}
