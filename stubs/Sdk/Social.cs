// stand-in for the share SDK: a share is written as a line to a local outbox file
using System;
using System.IO;

public static class Social
{
	public delegate void ShareDelegate(Platform platform, int stCode, string errorMsg);

	public static string outbox = Environment.GetEnvironmentVariable("RUNNER_SHARE_OUTBOX") ?? "share-outbox.txt";
	static string appKey = "", wechatAppId = "", targetUrl = "";

	public static void SetAppKey(string key) { appKey = key; }
	public static void SetWechatAppId(string id) { wechatAppId = id; }
	public static void SetTargetUrl(string url) { targetUrl = url; }

	public static void OpenShareWithImagePath(Platform[] platforms, string text, string imagePath, ShareDelegate callback)
	{
		foreach (Platform p in platforms)
		{
			if (!File.Exists(imagePath))
			{
				if (callback != null) callback(p, 404, "image not found: " + imagePath);
				continue;
			}
			string app = p == Platform.WEIXIN ? appKey + "/" + wechatAppId : appKey;
			File.AppendAllText(outbox, string.Join("\t", p, app, targetUrl, text.Replace("\n", " "), imagePath) + "\n");
			if (callback != null) callback(p, 200, "");
		}
	}
}
