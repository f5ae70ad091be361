/*
 * Reads lifetime records and totals from DataManager once in Start and writes each as plain text
 * into its label. They are best score, farthest distance, most coins and diamonds in a run, and
 * total distance, coins and diamonds.
 */
using UnityEngine;

public class ResultsGame : MonoBehaviour {


	public UILabel maxScoreLabel;
	
	public UILabel maxDistanceLabel;
	
	public UILabel maxCoinCountLabel;
	
	public UILabel maxDiamondLabel;
	
	public UILabel gameTotalTimeLabel;
	
	public UILabel totalDistanceLabel;
	
	public UILabel totalCoinCountLabel;
	
	public UILabel totalDiamondCountLabel;
	// Use this for initialization
	void Start () {
		int MaxScore = DataManager.instance.getHighScore();
		int MaxDis = DataManager.instance.getFarthestDistance();
		int MaxGold = DataManager.instance.getMaxCoinCount();
		int MaxDiam = DataManager.instance.getMaxDiamondCount();
		// The play count is what gameTotalTimeLabel shows, so that label holds a number of games
		// rather than a time.
		int playCount = DataManager.instance.getPlayCount();
		int AllDis = DataManager.instance.getTotalDistance();	
		int AllGold = DataManager.instance.getTotalCoins();
		int AllDiam = DataManager.instance.getTotalDiamond();
		maxScoreLabel.text = MaxScore.ToString();
		maxDistanceLabel.text = MaxDis.ToString();
		maxCoinCountLabel.text = MaxGold.ToString();
		maxDiamondLabel.text = MaxDiam.ToString();
		gameTotalTimeLabel.text = playCount.ToString();
		totalDistanceLabel.text = AllDis.ToString();
		totalCoinCountLabel.text = AllGold.ToString();
		// Labels are set only here, so stats that change while this object exists are not shown
		// until it starts again.
		totalDiamondCountLabel.text = AllDiam.ToString();
	}

}
