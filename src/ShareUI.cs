/*
 * Runs the share screen. It wires the close, WeChat and Sina buttons and shares the saved capture
 * image with a URL and text through the Social plugin. It also shows a success or failure banner
 * that fades out. The image path comes from PlayingCameraAdjust.fileName(0), matching the capture
 * that TotalScore saves under "0" before switching to this menu.
 */
using UnityEngine;

public class ShareUI : MonoBehaviour {
	public UIPanel targetPanel;

	public UISprite callBackWidget;

	public string successSpriteName;

	public string failSpriteName;

	public GameObject CloseBtn;

	public GameObject WXBtn;

	public GameObject WEICOBtn;


	void Start () {
		UIEventListener.Get(CloseBtn).onClick = paessClose;
		UIEventListener.Get(WXBtn).onClick = paessWX;
		UIEventListener.Get(WEICOBtn).onClick = paessWEICO;
	}
	
	void Update () {
		// ShareCallBack sets alpha to 1; this fades the banner out by 0.1 per frame, about ten
		// frames.
		if(targetPanel.alpha > 0){
			targetPanel.alpha -= 0.1f;
		}
	}
	void paessClose(GameObject btn){
		System.GC.Collect();

		// linkMenu is set before transitionInAll so the transition goes to the score menu.
		startGameMenuManager.instance.linkMenu = "Score";
		startGameMenuManager.instance.transitionInAll(1.0f);
	}
	
	void paessWX(GameObject btn){
		Share("YOUR_UMENG_APP_KEY", Platform.WEIXIN, "YOUR_WECHAT_APP_ID", "www.baidu.com", "Hellow World");
	}
	
	void paessWEICO(GameObject btn){
		// The platform id is left empty here because Share uses it only in the WEIXIN case.
		Share("YOUR_UMENG_APP_KEY", Platform.SINA, string.Empty, "www.baidu.com", "Hellow World");
	}
	
	public void Share(string appKey , Platform sharePlatform ,string platformId , string url , string shareText){//自己需要实例化的参数
		Social.SetAppKey(appKey); //设置appkey
		Platform[] shareSites = {sharePlatform}; //第三方平台                        
		switch(sharePlatform) //微信具体设置                                                                                                                                    
		{
		case Platform.WEIXIN: Social.SetWechatAppId(platformId); break;
		}
		//分享图片代码，注意路径                  
		Social.SetTargetUrl(url);
		// Adds ShareCallBack to the delegate that is then passed to the share call.
		callback +=  new Social.ShareDelegate(ShareCallBack);
		Social.OpenShareWithImagePath(shareSites,shareText,PlayingCameraAdjust.getMyCameraAdjust().fileName(0), callback);
	}
	private Social.ShareDelegate callback;
	
	public void ShareCallBack(Platform platform ,int stCode , string errorMsg){
		// Only status code 200 counts as success; any other code shows the failure sprite.
		callBackWidget.spriteName = (stCode == 200)?successSpriteName:failSpriteName;
		targetPanel.alpha = 1.0f;
	}
}
