/*
 * Shows one life element per baseLife of life. With baseLife 2 and Life 3, elements 0 and 1 are
 * shown (0 and 2 are below 3) and element 2 (4) is hidden.
 */
using UnityEngine;

public class characterLifeCheck : MonoBehaviour
{
	public GameObject []bloodElements;
	
	// Use this for initialization
	void Start ()
	{
		for(int i=0;i<bloodElements.Length;i++)
		{
			bloodElements[i].SetActive(false);
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(CharacterLifeListener.instance==null)
			return;
		
		int life=CharacterLifeListener.instance.Life;
		
		for (int i=0;i<bloodElements.Length;i++)
		{
			int baseLife=CharacterLifeListener.instance.baseLife;
			
			bloodElements[i].SetActive(baseLife*i<life);
		}
	}
}
