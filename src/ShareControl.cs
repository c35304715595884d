/*
 * Handles the share button: a click captures a screenshot, builds a share payload whose text
 * depends on type and opens the ShareSDK share menu. On the first success recorded in Common, the
 * callback adds 10 diamonds, shows an info window and logs ShareDiamond. Later successes log
 * Share, and failures are printed.
 */
using System.Collections;
using UnityEngine;
using cn.sharesdk.unity3d;

public class ShareControl: MonoBehaviour {

		public int type = 0;

	// Use this for initialization
	void Awake () {
		Debug.Log("分享："+Common.instance.getIsInit());
	}

		void Start ()
		{
			UIEventListener.Get(this.gameObject).onClick = new UIEventListener.VoidDelegate(this.ButtonClick); 
		}

		private void ButtonClick(GameObject button) {
				Debug.Log ("分享调用");
				
				Hashtable content = new Hashtable();
				// Types 1 to 4 pick different share texts, and any other value uses the type 1
				// text.
				switch (type) {
				case 1:
						content["content"] = "我在玩最后一发，一起来玩吧.（首次分享可得10钻）";
						break;
				case 2:
						content["content"] = "最后一发，如此艰难，请不要再拆穿.（首次分享可得10钻）";
						break;
				case 3:
						content["content"] = "作为一个完美主义者，我真是不能再忍受了，快来帮我完成三星挑战.（首次分享可得10钻）";
						break;
				case 4:
						content["content"] = "满星通关“最后一发”！我果然还是最强的啊！ha~ha~ha~.（首次分享可得10钻）";
						break;
				default:
						content["content"] = "我在玩最后一发，一起来玩吧.（首次分享可得10钻）";
						break;
				}




				Application.CaptureScreenshot("screen.png");
				// The image path assumes the screenshot is written into persistentDataPath.
				content["image"] =  Application.persistentDataPath+"/screen.png";
				
				
				content["title"] = "最后一发";
				content["description"] = "最后一发";
				content["url"] = "http://www.yxdown.com/shouji/195649.html";
				content ["type"] = "2";
				
				ShareResultEvent resultHandler = new ShareResultEvent(ShareResultHandler);
				ShareSDK.showShareMenu (null, content, 100, 100, MenuArrowDirection.UP, resultHandler);
		}
		
		private void ShareResultHandler(ResponseState state, PlatformType type, Hashtable shareInfo, Hashtable error, bool end) {
				Debug.Log("ShareResultHandler");
				if (state == ResponseState.Success)
				{
						Debug.Log("ShareResultHandler1");
						print ("share result :");
						print (MiniJSON.jsonEncode(shareInfo));
						// A share result of 0 means the reward has not been given yet.
						// setShareResult marks it, so the 10 diamonds are granted once.
						if(Common.instance.getShareResult() ==0){
								Common.instance.setShareResult();
								Common.instance.setDiamond(Common.instance.getDiamond()+10);
								// 获取游戏窗体UI GameStart 
								GameObject gameStart = GameObject.Find("UI Root");
								// Falls back to UI Root 1 when no object named UI Root exists.
								if (gameStart == null)
								{
										gameStart = GameObject.Find("UI Root 1");
								}
								
								GameObject infoWDObj = NGUITools.AddChild(gameStart, Resources.Load("Prefab/UI/pub_InfoWindow") as GameObject);
								UILabel infoText = infoWDObj.GetComponentInChildren<UILabel>();
								infoText.text ="恭喜你获得10钻奖励";

								Umeng.Analytics.Event("ShareDiamond");
						}else{
								Umeng.Analytics.Event("Share");
						}
				}
				else if (state == ResponseState.Fail)
				{
						Debug.Log("ShareResultHandler2");
						print ("fail! error code = " + error["error_code"] + "; error msg = " + error["error_msg"]);
				}
			
		}

		void Update ()
		{
		
		}
}
