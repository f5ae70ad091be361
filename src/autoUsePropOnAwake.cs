/*
 * Uses a prop once when it wakes, at most once per folderPath across all instances, and then
 * disables its button.
 */
using UnityEngine;
using System.Collections.Generic;

public class autoUsePropOnAwake : clickUseProp {
	public static List<string> seriazeList = new List<string>();
	
	void Awake(){
		base.Awake ();
		// Removes the availability check added by the base Awake.
		ebuClick -= USE_ENABLE_EXAM;
		
		if (count != 0 && !seriazeList.Contains(folderPath)) {
			seriazeList.Add(folderPath);
			StartCoroutine(OnClick());
		}
		DisableUsage ();
	}
}
