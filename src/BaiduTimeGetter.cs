using UnityEngine;
using System;
using System.Globalization;

/// <summary>
/// Network time: the Date header of a web answer; the device clock when no answer carries one.
/// </summary>
public class BaiduTimeGetter : MonoBehaviour
{
	public string url="http://www.baidu.com";
	
	public DateTime BaiduTime()
	{
		WWW www=new WWW(url);
		while(!www.isDone)
		{
		}
		if(www.responseHeaders==null||!www.responseHeaders.ContainsKey("DATE"))
			return DateTime.Now;
		return DateTime.Parse(www.responseHeaders["DATE"],CultureInfo.InvariantCulture);
	}
}
