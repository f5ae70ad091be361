// stand-in for the share SDK's list of target platforms
public enum Platform
{
	SINA,
	WEIXIN
}
