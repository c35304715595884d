using UnityEngine;

/// <summary>
/// Board of locks over a locked level. Each tapped lock disappears and asks the camera's
/// GameControl to try one unlock; aiming stops while the board exists.
/// </summary>
public class UnlockBoardControl : MonoBehaviour {

	//锁按钮预制体
	public GameObject lockPrefab;

	void Awake () {
		Common.instance.setUnlockBoard(true);
	}

	void OnDestroy () {
		Common.instance.setUnlockBoard(false);
	}

	public void addLock (int number) {
		for (int i = 0; i < number; i++) {
			GameObject lockBtn = NGUITools.AddChild(gameObject, lockPrefab);
			// Locks sit in one row, 100 units apart, centred on the board.
			lockBtn.transform.localPosition = new Vector2((i - (number - 1) / 2.0f) * 100, 0);
			UIEventListener.Get(lockBtn).onClick = LockClick;
		}
	}

	void LockClick (GameObject lockBtn) {
		Destroy(lockBtn);
		GameObject.Find("Main Camera").SendMessage("OpenOneLock");
	}
}
