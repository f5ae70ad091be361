using UnityEngine;

/// <summary>
/// A junction piece: a swipe close to its end sends the run on through the left or right exit.
/// </summary>
public class TurnTrigger : MonoBehaviour
{
	// The junction already turned; cleared when the player leaves its piece.
	public static TurnTrigger tTrigger;
	
	public Transform leftExit;
	
	public Transform rightExit;
	
	// Seconds of running before the junction in which a swipe is taken as the turn.
	public float acceptTurnAward = 1;
	
	public bool turn(bool rotateRight)
	{
		if (tTrigger == this)
			return false;
		PlatformLink pLink = GetComponent<PlatformLink>();
		PlayerControllerHelper pcHelper = PlayerControllerHelper.instance;
		Transform junction = pLink.walkGuidarPoints[pLink.walkGuidarPoints.Count - 1];
		if (Vector3.Distance(pcHelper.transform.position, junction.position) > acceptTurnAward * pcHelper.maxForwardSpeed / Time.deltaTime)
			return false;
		Transform exit = rotateRight ? rightExit : leftExit;
		pLink.exits[0] = exit;
		// The next piece, if made already, is moved onto the chosen exit.
		if (pLink.exitLinks.Length != 0)
			pLink.exitLinks[0].Link(exit);
		tTrigger = this;
		return true;
	}
}
