/*
 * Keeps one RELIVEPOINT marker on the InfiniteObject under the player, placed where the player
 * first crossed onto it, and Relive moves the player back there. Start waits for PlayerController
 * to exist, and Update does nothing until then.
 */
using UnityEngine;
using System.Collections;

public class RELIVEPOINTLISTENER : MonoBehaviour {
    public static RELIVEPOINTLISTENER instance;
    InfiniteObject ifObject;
    PlayerController pController;
    void Awake()
    {
        instance = this;
    }
    IEnumerator Start()
    {
        while (!PlayerController.instance)
            yield return null;
        pController = PlayerController.instance;
    }
    RaycastHit hit;
	void Update ()
	{
	    if(!pController)
        {
            return;
        }
       Transform targetTransform = pController.transform;
       Ray ray = new Ray(targetTransform.position, Vector3.down);
       if(!Physics.Raycast(ray,out hit))
       {
           return;
       }
       InfiniteObject tmpObject = hit.collider.GetComponent<InfiniteObject>();
       // Acts only on entering a new object, so the marker records the entry point rather than
       // trailing the player.
       if(!tmpObject || ifObject == tmpObject)
       {
       
           return;
       }
	   // Leaving an object with a TurnTrigger clears the static TurnTrigger.tTrigger.
	   if(ifObject && ifObject.GetComponentInChildren<TurnTrigger>())
	   {
	        TurnTrigger.tTrigger = null;
	   }
       ifObject = tmpObject;
       // Finds the marker by name and reuses it, re-parenting it under the new object.
       GameObject tmpGameObject = GameObject.Find("RELIVEPOINT");
       if(!tmpGameObject)
       {
           tmpGameObject = new GameObject("RELIVEPOINT");
       }
       tmpGameObject.transform.position = targetTransform.position;
       tmpGameObject.transform.parent = ifObject.transform;
	}

    public void Relive()
    {
        if(!ifObject)
        {
            return;
        }
        // Transform.Find searches direct children only, so the marker must still be parented to
        // the current object.
        Transform targetPoint = ifObject.transform.Find("RELIVEPOINT");
        if(!targetPoint)
        {
            return;
        }
       pController.transform.position = targetPoint.position;
    }
}
