using UnityEngine;

/// <summary>
/// Lock over a world on the level map, named "worldlock" + worldId. Tapping it opens the unlock
/// window, whose UnlockWorld and UnlockWorldAll buttons pay; the paid unlock is stored.
/// </summary>
public class WorldLockControl : MonoBehaviour {

	public int worldId;
	//解锁窗口预制体
	public GameObject unlockWindow;

	void Start () {
		//世界已开启，隐藏锁
		if (!Common.instance.GetLevelWorldLock((worldId - 1) * defines.PER_WORLD_LEVLE_COUNT + 1)) {
			gameObject.SetActive(false);
			return;
		}
		UIEventListener.Get(gameObject).onClick = ButtonClick;
	}

	void ButtonClick (GameObject button) {
		Common.instance.SetBuyWorldId(worldId);
		NGUITools.AddChild(GameObject.Find("Panel"), unlockWindow);
	}

	public void unLockWorld () {
		Common.instance.SetWorldUnlock(worldId);
		gameObject.SetActive(false);
	}
}
