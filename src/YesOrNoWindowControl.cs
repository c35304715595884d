using UnityEngine;

/// <summary>
/// Confirm window opened by the Home and Replay buttons and the Android back key. type is a
/// defines.YesOrNoWindowType; the question is the prefab's own label, and the no button is the
/// prefab's CloseButtonControl.
/// </summary>
public class YesOrNoWindowControl : MonoBehaviour {

	public int type;
	//确定按钮
	public GameObject yesButton;

	public void InitInfo () {
		UIEventListener.Get(yesButton).onClick = YesClick;
	}

	void YesClick (GameObject button) {
		GameControl.isWindowOpen = false;
		switch ((defines.YesOrNoWindowType)type) {
		case defines.YesOrNoWindowType.MainGameHome:
			Application.LoadLevel("LevelSelectScene");
			break;
		case defines.YesOrNoWindowType.MainGameReplay:
			Application.LoadLevel(Application.loadedLevelName);
			break;
		default:
			break;
		}
	}
}
