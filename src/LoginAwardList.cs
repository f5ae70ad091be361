using UnityEngine;
using System;

public class LoginAwardList : MonoBehaviour
{
	/// <summary>
	/// True once the time now has reached the limit.
	/// </summary>
	public static bool OverTime(DateTime now,DateTime limit)
	{
		return DateTime.Compare(now,limit)>=0;
	}
}
