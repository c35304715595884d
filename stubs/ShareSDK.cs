// Stand-in for the ShareSDK sharing SDK and its MiniJSON helper (namespace cn.sharesdk.unity3d): no
// social network is reached. It keeps the configuration the game sets; a share menu answers its
// handler at once, with Success and the content as share info once the SDK is open, else with Fail.
using System.Collections;
using LitJson;

namespace cn.sharesdk.unity3d
{
	public enum PlatformType { SinaWeibo, QQ, WeChatMoments, WeChatFavorites }

	public enum MenuArrowDirection { UP }

	public enum ResponseState { Success, Fail }

	public delegate void ShareResultEvent(ResponseState state, PlatformType type, Hashtable shareInfo, Hashtable error, bool end);

	public static class ShareSDK
	{
		public static string appKey, callbackObjectName;
		public static readonly Hashtable platformConfigs = new Hashtable();

		public static void open(string key) { appKey = key; }
		public static void setCallbackObjectName(string name) { callbackObjectName = name; }
		public static void setPlatformConfig(PlatformType type, Hashtable config) { platformConfigs[type] = config; }

		public static void showShareMenu(PlatformType[] types, Hashtable content, int x, int y, MenuArrowDirection direction, ShareResultEvent resultHandler)
		{
			if (appKey == null)
			{
				Hashtable error = new Hashtable { { "error_code", -1 }, { "error_msg", "ShareSDK is not open" } };
				resultHandler(ResponseState.Fail, PlatformType.SinaWeibo, null, error, true);
				return;
			}
			resultHandler(ResponseState.Success, PlatformType.SinaWeibo, content, null, true);
		}
	}

	public static class MiniJSON
	{
		public static string jsonEncode(object json) { return JsonMapper.ToJson(json); }
	}
}
