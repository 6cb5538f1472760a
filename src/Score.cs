/*
 * Counts the run's points and draws the score as up to three digit sprites. ScorePoint calls the
 * static AddPoint, which only raises a flag; the next Update plays a sound, redraws the digits and
 * stores the high score. Start loads the stored high score and needs at least three child
 * SpriteRenderers.
 */
using UnityEngine;

public class Score : MonoBehaviour {
	public static int score = 0;
	public static int highScore;
	private static bool scored = false;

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

	public AudioClip audioScored;

	private SpriteRenderer spriteRenderer0;
	private SpriteRenderer spriteRenderer1;
	private SpriteRenderer spriteRenderer2;
	private int[] numbers = new int[4];

	/// <summary>
	/// Points are ignored once the bird is dead, and highScore rises with score as soon as score
	/// passes it.
	/// </summary>
	public static void AddPoint()
	{
		if (!BirdMovement.dead) {
			score++;

			if (score > highScore) {
				highScore = score;
			}
			scored = true;
		}

	}


	// Use this for initialization
	void Start () {		
		score = 0;

		highScore = PlayerPrefs.GetInt("highScore", 0);

		SpriteRenderer[] spriteRenderers = GetComponentsInChildren<SpriteRenderer>();
		spriteRenderer0 = spriteRenderers[0];
		spriteRenderer1 = spriteRenderers[1];
		spriteRenderer2 = spriteRenderers[2];
		hideall();

	}

	/// <summary>
	/// A zero is drawn only in the ones place or when the score reaches that place; a leading zero
	/// leaves the renderer as it was. At 1000 or more every digit shows nine, so the display caps
	/// at 999.
	/// </summary>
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
	/// Example: 105 splits into 5, 0, 1, and the middle zero is drawn because the score is above 9.
	/// </summary>
	public void doScore(int currentScore, 
	                    SpriteRenderer spriteRenderer0,
	                    SpriteRenderer spriteRenderer1,
	                    SpriteRenderer spriteRenderer2){


		numbers[0] = (currentScore / 1) % 10;
		numbers[1] = (currentScore / 10) % 10;
		numbers[2] = (currentScore / 100) % 10;

	

		assignValue (currentScore, numbers[0],0,spriteRenderer0);
		assignValue (currentScore, numbers[1],1,spriteRenderer1);
		assignValue (currentScore, numbers[2],2,spriteRenderer2);
	}

		// Update is called once per frame
	void Update () {

		// Handling the flag in Update keeps the sound and sprite changes on the main loop, however
		// many AddPoint calls came in between.
		if (scored) {

			if(audioScored != null){
				audio.PlayOneShot (audioScored);			
			}
			doScore(score,spriteRenderer0,spriteRenderer1,spriteRenderer2);
			saveHighScore();
			scored = false;
		}


		// This runs only while time runs normally. During play the ones digit is forced visible,
		// so 0 shows before the first point; at any other time all digits are hidden.
		if (Time.timeScale == 1) {
			if (!BirdMovement.dead && BirdMovement.started) {
				if (!spriteRenderer0.enabled) {
					spriteRenderer0.enabled = true;
				}
			} else {
				if (spriteRenderer0.enabled) {
					hideall ();
				}
			}
		}

	}

	void hideall(){
		spriteRenderer0.enabled = false;
		spriteRenderer1.enabled = false;
		spriteRenderer2.enabled = false;
	}


	void OnDestroy(){
		saveHighScore();
	}

	/// <summary>
	/// Only positive values are written, so a zero never replaces the stored high score; OnDestroy
	/// also saves through this method.
	/// </summary>
	void saveHighScore(){
		if(highScore > 0){
			PlayerPrefs.SetInt("highScore",highScore);
		}
	}
}
