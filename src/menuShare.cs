/*
 * Handles the share button. A click nudges the button, plays a sound, then swaps in the share
 * layout and captures the screen to Screenshot.png in persistent storage. Outside the editor, the
 * capture also launches an Android send intent carrying that image and the score text. A static
 * flag set after the capture is polled in Update, which grants one free coin and restores the
 * menu. Start must run first, because hide and reset use the tagged objects it finds.
 */
using UnityEngine;
using System;
using System.Collections;
using System.IO;

/// <summary>
/// Share button. Hides the menu, captures the screen and opens the share sheet, then restores the
/// menu and makes a free-coin claim.
/// </summary>
public class menuShare : MonoBehaviour {

    public Sprite flaboomSprite;
    public Sprite gameOverSprite;

    /// <summary>
    /// Static, so every menuShare instance shares it, and whichever Update sees it first gives the
    /// coin and resets its own objects.
    /// </summary>
    static bool screenshotTaken = false;

    GameObject gameOver;
    GameObject[] toHideBtns;
    GameObject[] toShowLogos;

	/// <summary>
	/// Set on the first click and cleared only in reset, so later clicks do nothing until the
	/// capture has finished.
	/// </summary>
	bool clicked;

	// Use this for initialization
	void Start () {
        // One object tagged GameOver must exist, or hide and reset fail when they read it.
        gameOver = GameObject.FindGameObjectWithTag("GameOver");
        toHideBtns = GameObject.FindGameObjectsWithTag("MenuBtns");
        toShowLogos = GameObject.FindGameObjectsWithTag("appStore");
		clicked = false;
	}
	
	// Update is called once per frame
	void Update () {
        // The flag is set only after ReadPixels, so the menu is never restored before the pixels
        // are captured.
        if(screenshotTaken)
        {
            FreeCoin.freeCoin(1);
            reset();
            // Clearing the flag means each capture grants the coin once.
            screenshotTaken = false;
        }
	}

	void OnMouseUp()
	{
		StartCoroutine(delayedMethod());
	}

	/// <summary>
	/// This is the press animation: the button drops 0.05 units and returns 0.2 s later, and Share
	/// runs in between.
	/// </summary>
	IEnumerator delayedMethod()
	{
		if (!clicked) 
		{
			clicked = true;
			Vector3 pos = gameObject.transform.position;
			pos.y -= 0.05f;
			gameObject.transform.position = pos;
			// This needs an AudioSource on the main camera and a clip named swooshing in a
			// Resources folder.
			Camera.main.audio.PlayOneShot (Resources.Load<AudioClip> ("swooshing"));
			
			yield return new WaitForSeconds(0.2f);
			pos.y += 0.05f;
			Share ();
			gameObject.transform.position = pos;

			yield return new WaitForSeconds(0.2f);

		}
	}

    void Share()
    {
        // Hiding first means the capture, taken at the end of this frame, shows the share layout
        // rather than the menu.
        hide();
        // In the editor, only the PNG is written and no intent is sent.
        if (Application.isEditor)
        {
            StartCoroutine(makeScreenshot());
        }
        else
        {
            StartCoroutine(makeScreenshotOnDevice("OMG! I got " + Score.score + " points in Flaboom game. Get it now on the \nApp Store: https://itunes.apple.com/AT/app/id" + StartGame.iOSappId + "\nGoogle Play: https://play.google.com/store/apps/details?id=" + StartGame.bundleId));
        }
    }

    void hide()
    {
        // This swaps in the logo sprite at scale 0.6, and reset puts back gameOverSprite at 0.4.
        gameOver.GetComponent<SpriteRenderer>().sprite = flaboomSprite;
        gameOver.transform.localScale = new Vector3(0.6f, 0.6f, 1);

        foreach (GameObject btn in toHideBtns)
        {
            btn.renderer.enabled = false;
        }

        foreach (GameObject logo in toShowLogos)
        {
            logo.renderer.enabled = true;
        }

        // The share button also hides itself so that it is not in the picture.
        gameObject.renderer.enabled = false;
    }

    void reset()
    {
        gameOver.GetComponent<SpriteRenderer>().sprite = gameOverSprite;
        gameOver.transform.localScale = new Vector3(0.4f, 0.4f, 1);

        foreach (GameObject btn in toHideBtns)
        {
            btn.renderer.enabled = true;
        }

        foreach (GameObject logo in toShowLogos)
        {
            logo.renderer.enabled = false;
        }

        gameObject.renderer.enabled = true;
		// This is the only place where clicking is re-enabled.
		clicked = false;
    }

    IEnumerator makeScreenshot()
    {
        // ReadPixels must run after rendering, so the coroutine waits for the end of the frame.
        yield return new WaitForEndOfFrame();
        Texture2D texture = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
        texture.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
        texture.Apply();

        // Setting the flag before writing is harmless, because the rest of this step runs before
        // any later Update.
        screenshotTaken = true;

        byte[] data = texture.EncodeToPNG();
        // This releases the texture once its PNG bytes are held.
        Destroy(texture);

        File.WriteAllBytes(Application.persistentDataPath + "/Screenshot.png", data);
    }

    IEnumerator makeScreenshotOnDevice(string text)
    {
        yield return new WaitForEndOfFrame();
        Texture2D texture = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
        texture.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
        texture.Apply();

		byte[] data = texture.EncodeToPNG();
		Destroy(texture);

		File.WriteAllBytes(Application.persistentDataPath + "/Screenshot.png", data);
		screenshotTaken = true;

		
		// Unity's Java bridge builds an Android ACTION_SEND intent with the PNG, a subject, the
		// text and an image/png type, then starts it from Unity's current activity.
		AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
		AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
		intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
		
		AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
		// This points at the same Screenshot.png written above, as a file URI.
		AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("parse", "file://" + Path.Combine(Application.persistentDataPath, "Screenshot.png"));
		intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<AndroidJavaObject>("EXTRA_STREAM"), uriObject);
		intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), "FLABOOM");
		intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), text);
		intentObject.Call<AndroidJavaObject>("setType", "image/png");
		
		AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
		
		currentActivity.Call("startActivity", intentObject);
	}
}
