using UnityEngine;

public class RoundCount_Listener : hitChainListener
{
    int roundCount;
    void Awake()
    {
    }
	
	// Use this for initialization
	protected void Start ()
    {
        base.Start();
        // The round number is read once at start and then shown every frame.
        roundCount = DataManager.instance.RoundCount;
    }

	// Update is called once per frame
	void Update ()
    {
        showChainCount_Center(roundCount, "Round");
	}
}
