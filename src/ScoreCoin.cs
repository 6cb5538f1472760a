/*
 * Draws a coin count as up to six digit sprites. initAll must run before doScoreCoin, because it
 * resets the static score and caches the first six child SpriteRenderers that drawing needs; it
 * then hides every digit except the ones digit. doScoreCoin splits its argument into digits and
 * redraws each renderer.
 */
using UnityEngine;

public class ScoreCoin : MonoBehaviour {
	public static int score = 0;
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
	
	private SpriteRenderer spriteRenderer0;
	private SpriteRenderer spriteRenderer1;
	private SpriteRenderer spriteRenderer2;
	private SpriteRenderer spriteRenderer3;
	private SpriteRenderer spriteRenderer4;
	private SpriteRenderer spriteRenderer5;

	private int[] numbers = new int[6];

	public void initAll(){
		score = 0;
		SpriteRenderer[] spriteRenderers = GetComponentsInChildren<SpriteRenderer>();
		spriteRenderer0 = spriteRenderers[0];
		spriteRenderer1 = spriteRenderers[1];
		spriteRenderer2 = spriteRenderers[2];
		spriteRenderer3 = spriteRenderers[3];
		spriteRenderer4 = spriteRenderers[4];
		spriteRenderer5 = spriteRenderers[5];

		hideall();
	}

	
	/// <summary>
	/// Each renderer is hidden first. It is then shown for a nonzero digit, or for a zero in the
	/// ones place or below the highest digit, so leading zeros stay hidden. At 1,000,000 or more
	/// every digit shows nine.
	/// </summary>
	void assignValue(int score, int digit, int i, SpriteRenderer spriteRenderer)
	{
		
		if (score < 1000000) {
			spriteRenderer.enabled = false;
			if (digit == 0 && (i == 0 || score > 9 && i == 1 || score > 99 && i == 2 || score > 999 && i == 3 || score > 9999 && i == 4|| score > 99999 && i == 5|| score > 999999 && i == 6)) {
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
	/// Example: 2050 splits into 0, 5, 0, 2, 0, 0. The ones zero shows, five shows, the hundreds
	/// zero shows because the score is above 99, and two shows. The last two zeros are hidden
	/// because the score is not above 9999.
	/// </summary>
	public void doScore(int currentScore, 
	                    SpriteRenderer spriteRenderer0,
	                    SpriteRenderer spriteRenderer1,
	                    SpriteRenderer spriteRenderer2,
						SpriteRenderer spriteRenderer3,
						SpriteRenderer spriteRenderer4,
						SpriteRenderer spriteRenderer5){			
		
		
		numbers[0] = (currentScore / 1) % 10;
		numbers[1] = (currentScore / 10) % 10;
		numbers[2] = (currentScore / 100) % 10;
		numbers[3] = (currentScore / 1000) % 10;
		numbers[4] = (currentScore / 10000) % 10;
		numbers[5] = (currentScore / 100000) % 10;

		assignValue (currentScore, numbers[0],0,spriteRenderer0);
		assignValue (currentScore, numbers[1],1,spriteRenderer1);
		assignValue (currentScore, numbers[2],2,spriteRenderer2);
		assignValue (currentScore, numbers[3],3,spriteRenderer3);
		assignValue (currentScore, numbers[4],4,spriteRenderer4);
		assignValue (currentScore, numbers[5],5,spriteRenderer5);
	}


	/// <summary>
	/// The parameter shadows the static score, so the value passed in is drawn, not the static
	/// field.
	/// </summary>
	public void doScoreCoin(int score){
		doScore(score, spriteRenderer0,spriteRenderer1,spriteRenderer2, 
		        spriteRenderer3,spriteRenderer4,spriteRenderer5);
	}

	/// <summary>
	/// spriteRenderer0 is not touched here, so whatever state the ones digit has is kept.
	/// </summary>
	void hideall(){
		spriteRenderer1.enabled = false;
		spriteRenderer2.enabled = false;
		spriteRenderer3.enabled = false;
		spriteRenderer4.enabled = false;
		spriteRenderer5.enabled = false;

	}
}
