/*
 * Closes the shop window, either from its close button or from the Android back key while the shop
 * is marked open. Closing clears GameControl.isWindowOpen and the shop-open flag, then destroys
 * ShopBorld. ChangePage selects one of the three tabs.
 */
using UnityEngine;

public class ShopUIControl : MonoBehaviour {

	public GameObject closeButton;
	public GameObject ShopBorld;
	public UIToggle tab1;
	public UIToggle tab2;
	public UIToggle tab3;
	// Use this for initialization
	void Start () {
		UIEventListener.Get(closeButton).onClick = this.ButtonClick;
	}
	
	// Update is called once per frame
	void Update () {

		if (Common.instance.getShopOpen()) {
			if(Application.platform == RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Escape)){
				ButtonClick(closeButton);
			}
		}
	}
	/// <summary>
	/// Sets all three toggles explicitly. Any index other than 1 or 2 selects the first tab.
	/// </summary>
	public void ChangePage(int i){
		switch (i) {
		case 0:
			tab1.value = true;
			tab2.value = false;
			tab3.value = false;
			break;
		case 1:
			tab1.value = false;
			tab2.value = true;
			tab3.value = false;
			break;
		case 2:
			tab1.value = false;
			tab2.value = false;
			tab3.value = true;
			break;
		default:
			tab1.value = true;
			tab2.value = false;
			tab3.value = false;
			break;
		}
	}
	void ButtonClick( GameObject button) {
		//当商城显示状态时
		GameControl.isWindowOpen = false;
		Common.instance.setShopOpen(false);
		GameObject.Destroy(ShopBorld);
	}
}
