/*
 * Shows the end-of-run numbers as rows of digit sprites: score, distance, coins, diamonds and a
 * three-digit score multiplier, each read once in Start from DataManager, RUNNNERACHIEVEMENTS or
 * MissionManager. Each value goes through TotalScore.ShowNumber, which right-aligns the decimal
 * digits across a sprite array and hides the unused leading slots. Nothing is refreshed after
 * Start.
 */
using UnityEngine;

public class CurrentGame : MonoBehaviour {

	/// <summary>
	/// Used only as a holder for ShowNumber, which reads no field of its own instance.
	/// </summary>
	private TotalScore totalscore;

	public UISprite Fraction_1;
	public UISprite Fraction_2;
	public UISprite Fraction_3;
	public UISprite Fraction_4;
	public UISprite Fraction_5;
	public UISprite Fraction_6;
	public UISprite Fraction_7;
	public UISprite Fraction_8;
	public UISprite Fraction_9;
	public UISprite Fraction_10;
	
	public UISprite Distance_1;
	public UISprite Distance_2;
	public UISprite Distance_3;
	public UISprite Distance_4;
	public UISprite Distance_5;
	public UISprite Distance_6;
	public UISprite Distance_7;
	public UISprite Distance_8;
	public UISprite Distance_9;
	public UISprite Distance_10;
	
	public UISprite Gold_1;
	public UISprite Gold_2;
	public UISprite Gold_3;
	public UISprite Gold_4;
	public UISprite Gold_5;
	public UISprite Gold_6;
	public UISprite Gold_7;
	public UISprite Gold_8;
	public UISprite Gold_9;
	public UISprite Gold_10;
	
	public UISprite Diamonds_1;
	public UISprite Diamonds_2;
	public UISprite Diamonds_3;
	public UISprite Diamonds_4;
	public UISprite Diamonds_5;
	public UISprite Diamonds_6;
	public UISprite Diamonds_7;
	public UISprite Diamonds_8;
	public UISprite Diamonds_9;
	public UISprite Diamonds_10;

	public UISprite SP5_1;
	public UISprite SP5_2;
	public UISprite SP5_3;



	protected UISprite[] TotalScores;
	protected UISprite[] Distances;
	protected UISprite[] Golds;
	protected UISprite[] Diamonds;
	protected UISprite[] SP;
	// Use this for initialization
	void Start () {
		totalscore = new TotalScore();
		int Score = DataManager.instance.getScore(true);
		// Arrays run from the highest slot to the lowest, so Fraction_1 gets the units digit. For
		// example, 345 hides Fraction_10 through Fraction_4 and shows 3, 4 and 5 on Fraction_3,
		// Fraction_2 and Fraction_1.
		TotalScores = new UISprite[]{Fraction_10,Fraction_9,Fraction_8,
									 Fraction_7,Fraction_6,Fraction_5,
									 Fraction_4,Fraction_3,Fraction_2,Fraction_1};
		totalscore.ShowNumber(Score,TotalScores);
		// The accumulated journey is a float, so it is rounded to the nearest whole unit before
		// being split into digits.
		int Dis = Mathf.RoundToInt(RUNNNERACHIEVEMENTS.instance.SumJurney);
		Distances = new UISprite[]{Distance_10,Distance_9,Distance_8,
									 Distance_7,Distance_6,Distance_5,
									 Distance_4,Distance_3,Distance_2,Distance_1};
		totalscore.ShowNumber(Dis,Distances);
		int Gold = DataManager.instance.getLevelCoins();
		Golds = new UISprite[]{Gold_10,Gold_9,Gold_8,
									 Gold_7,Gold_6,Gold_5,
									 Gold_4,Gold_3,Gold_2,Gold_1};
		totalscore.ShowNumber(Gold,Golds);
		int Diamond = DataManager.instance.DiamondCount;
		Diamonds = new UISprite[]{Diamonds_10,Diamonds_9,Diamonds_8,
									 Diamonds_7,Diamonds_6,Diamonds_5,
									 Diamonds_4,Diamonds_3,Diamonds_2,Diamonds_1};
		totalscore.ShowNumber(Diamond,Diamonds);

		// The cast truncates, so a multiplier of 2.7 displays as 2.
		int sp = (int)MissionManager.instance.getScoreMultiplier();
		// With only three slots, a multiplier above 999 keeps just its last three digits.
		SP = new UISprite[]{SP5_3,SP5_2,SP5_1};
		totalscore.ShowNumber(sp,SP);
	}
	// Update is called once per frame
	void Update () {
	
	}
}
