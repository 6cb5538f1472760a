/*
 * Runs the end-of-run panel. triggerMenu(true) shows the high score panel, and Update slides it
 * down, shakes it and holds it. It then shows a banner, activates the share group and fills in the
 * medals and digits through showScore. showScore reads the static Score values and, when the login
 * flag is set, passes them to saveScore for leaderboard reporting. Start caches the child
 * Transforms at index 1 and 3, so the hierarchy order matters.
 */
using UnityEngine;

public class ScoreMenu : MonoBehaviour {
	public Sprite zero;
	public Sprite one;
	public Sprite two;
	public Sprite three;
	public Sprite four;
	public Sprite five;
	public Sprite six;
	public Sprite seven;
	public Sprite eight;
	public Sprite nine;

	public Sprite medalGold;
	public Sprite medalSilver;
	public Sprite medalLowSilver;
	public Sprite medalBronze;
	public Sprite medalNew;

	private Transform highScore;
	private Transform share;
	private Vector3 toPosition;
	/// <summary>
	/// Frame counter for the animation: 10 means the panel is still sliding, 10 down to 1 are shake
	/// frames, and values below 1 count the hold frames.
	/// </summary>
	private int shakes = 10;
	private bool show = false;
	/// <summary>
	/// The world Y at which the slide stops and where the panel rests afterwards.
	/// </summary>
	private float minHighscoreY = 1 - 3.592601f;
	public AudioClip audioSwooshing;
	private bool audioPlayed = false;
	

	// Use this for initialization
	void Start () {
		Vector3 menuPos = gameObject.transform.position;
		menuPos.z = -9;
		gameObject.transform.position = menuPos;

		show = false;
		Transform[] menu = gameObject.GetComponentsInChildren<Transform>();
		highScore = menu[1];
		share = menu [3];
		highScore.gameObject.SetActive (show);
		share.gameObject.SetActive (false);
	}
	
	// Update is called once per frame
	void Update () {
		if (show) {
			Vector3 currentPos = highScore.transform.position;	
			// Slides the panel down at 10 units per second until it reaches minHighscoreY, playing
			// the swoosh sound only once.
			if(shakes == 10 && currentPos.y > minHighscoreY){
				currentPos.y -= 10 * Time.deltaTime;
				highScore.position = currentPos;
				if(!audioPlayed){
					audio.PlayOneShot(audioSwooshing);	
					audioPlayed = true;
				}
			}else if(shakes > 0){		
				if(shakes > 5){
					currentPos.y += Mathf.Sin(2 * Time.deltaTime);
				}else{
					currentPos.y -= Mathf.Sin(2 * Time.deltaTime);
				}
				shakes--;
				highScore.position = currentPos;
			}
			// The panel snaps to its target each frame. The first hold frame is the same frame as
			// the last shake, and shakes then counts from 0 to -11, so the final step runs after
			// eleven decrements. It runs once, because show is cleared.
			if(shakes < 1){
				currentPos.y = minHighscoreY;
				highScore.position = currentPos;
				shakes--;
				if(shakes < -10){
					Intro.showBanner();
					share.gameObject.SetActive (true);
					showScore();
					show = false;
				}
			}			
		}	
	}

	/// <summary>
	/// Index 0 of the share renderers is skipped; 1 is the medal, 2 the new marker, 3 to 5 the
	/// score digits and 6 to 8 the high score digits. Medals are none at 0, bronze for 1 to 14, low
	/// silver for 15 to 39, silver for 40 to 99 and gold from 100. Example: a score of 42 with a
	/// high score of 42 gets silver plus the new marker.
	/// </summary>
	public void showScore(){
		SpriteRenderer[] spriteRenderers = share.GetComponentsInChildren<SpriteRenderer>();
		int j = 1;
		if (Score.score == 0) {
			spriteRenderers [j++].sprite = null;
		}else if (Score.score < 15) {	
			spriteRenderers [j++].sprite = medalBronze;
		}else if(Score.score < 40) {
			spriteRenderers [j++].sprite = medalLowSilver;	
		}else if (Score.score < 100) {
			spriteRenderers [j++].sprite = medalSilver;		
		}else {
			spriteRenderers [j++].sprite = medalGold;		
		}

		if (Score.score > 0 && Score.score >= Score.highScore) {	
			spriteRenderers [j++].sprite = medalNew;
		} else {
			spriteRenderers [j++].sprite	= null;
		}

		doScore(Score.score, 
		        spriteRenderers[j++],
		        spriteRenderers[j++],
		        spriteRenderers[j++]);

	
		doScore(Score.highScore, 
		        spriteRenderers[j++],
		        spriteRenderers[j++],
		        spriteRenderers[j++]);

		if(menuGameCenter.gameCenterLoggedIn){
			saveScore();
		}
		
	}

	/// <summary>
	/// Reports the high score when it is above the last reported one, which is kept in PlayerPrefs
	/// and read as 0 when unset; otherwise it reports the current score. Any exception is logged,
	/// not thrown.
	/// </summary>
	public static void saveScore(){
		try{
			if(menuGameCenter.isGameCenterUsed()){
		
			int scoreToShare = Score.score;	
			bool updateShareScore = false;		
			if(PlayerPrefs.GetInt("lastSharedHighScore") < Score.highScore){
				scoreToShare = Score.highScore;
				updateShareScore = true;
			}

			GooglePlayGames.PlayGamesPlatform.Instance.ReportScore(scoreToShare, "YOUR_LEADERBOARD_ID", null);
			if (Debug.isDebugBuild) {
				Debug.Log("FLABOOM score: score:" + Score.score + " Highscore:" + Score.highScore + " Shared To GameCenter:"+scoreToShare);
			}		
			if(updateShareScore){
				PlayerPrefs.SetInt("lastSharedHighScore",scoreToShare);
			}

			}
		}catch(System.Exception e){
			Debug.LogError(e);
		}
	}

   

	/// <summary>
	/// This only sets the flag and the panel's active state; the animation itself advances in
	/// Update.
	/// </summary>
	public void	triggerMenu(bool activate){
		show = activate;
		highScore.gameObject.SetActive (show);
	}

	void assignValue(int score, int digit, int i, SpriteRenderer spriteRenderer)
	{
		
		if (score < 1000) {
			if (digit == 0 && (i == 0 || score > 9 && i == 1 || score > 99 && i == 2 || score > 999 && i == 3)) {
				spriteRenderer.enabled = true;
				spriteRenderer.sprite = zero;
			} else if (digit == 1) {
				spriteRenderer.enabled = true;
				spriteRenderer.sprite = one;
			} else if (digit == 2) {
				spriteRenderer.enabled = true;
				spriteRenderer.sprite = two;
			} else if (digit == 3) {
				spriteRenderer.enabled = true;
				spriteRenderer.sprite = three;
			} else if (digit == 4) {
				spriteRenderer.enabled = true;
				spriteRenderer.sprite = four;
			} else if (digit == 5) {
				spriteRenderer.enabled = true;
				spriteRenderer.sprite = five;
			} else if (digit == 6) {
				spriteRenderer.enabled = true;
				spriteRenderer.sprite = six;
			} else if (digit == 7) {
				spriteRenderer.enabled = true;
				spriteRenderer.sprite = seven;
			} else if (digit == 8) {
				spriteRenderer.enabled = true;
				spriteRenderer.sprite = eight;
			} else if (digit == 9) {
				spriteRenderer.enabled = true;
				spriteRenderer.sprite = nine;
			}
		} else {
			spriteRenderer.enabled = true;
			spriteRenderer.sprite = nine;
		}																		
	}
	
	
	/// <summary>
	/// Unlike Score.doScore, all three renderers are hidden first, so leading zeros left from a
	/// previous value do not stay visible.
	/// </summary>
	public void doScore(int currentScore, 
	                    SpriteRenderer spriteRenderer0,
	                    SpriteRenderer spriteRenderer1,
	                    SpriteRenderer spriteRenderer2){

		int[] numbers = new int[4];
		
		numbers[0] = (currentScore / 1) % 10;
		numbers[1] = (currentScore / 10) % 10;
		numbers[2] = (currentScore / 100) % 10;

		spriteRenderer0.enabled = false;
		spriteRenderer1.enabled = false;
		spriteRenderer2.enabled = false;
	
		assignValue (currentScore, numbers[0],0,spriteRenderer0);
		assignValue (currentScore, numbers[1],1,spriteRenderer1);
		assignValue (currentScore, numbers[2],2,spriteRenderer2);
	}
}
