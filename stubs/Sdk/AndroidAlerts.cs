// stand-in for the device's toast messages: printed to standard output
using System;

public class AndroidAlerts
{
	public static readonly AndroidAlerts Instance = new AndroidAlerts();
	public static string lastToast;

	public void AlertToast(string text)
	{
		lastToast = text;
		Console.WriteLine("toast: " + text);
	}
}
