/*
 * Rotates the gun toward the pointer while the left button is held, but only when Common's
 * unlock-board, UI-press and bullet-fly flags are all clear and the status is GamePlay. With lead
 * active, an aim star follows the pointer instead of the arrow line.
 */
using UnityEngine;
using static defines;

public class GunControl : MonoBehaviour
{
	public GameObject arrowLine;
	public GameObject lead;
	public GameObject leadAni;
	public GameObject aimStar;
	//中点发光动画组件
	private Animator anime;
	
	void Start () {
		arrowLine.SetActive(false);
	}

	void Update () {
		if(Common.instance.getUnlockBoard() || Common.instance.getInUIPress() || Common.instance.getBulletFly()|| Common.instance.GetGameStatus() != MainGameStatus.GamePlay ){
			return;
		}
		// Any assigned leadAni stops all aiming.
		if(leadAni!=null){
			return;
		}
		if(lead.activeInHierarchy){
			arrowLine.SetActive(false);
			aimStar.SetActive(true);
		}else{
			aimStar.SetActive(false);
		}
		if (Input.GetMouseButton(0)) 
		{		
			Vector2 curScreenPos = Camera.main.WorldToScreenPoint(new Vector2(transform.position.x,transform.position.y));  
			Vector2 curPos = 
				new Vector2(Input.mousePosition.x - curScreenPos.x,  
				            Input.mousePosition.y - curScreenPos.y);  

			// Angle from the gun to the pointer in degrees. A pointer straight above gives 90 and
			// one to the left gives 180.
			float angle = Mathf.Atan2(curPos.y, curPos.x)*Mathf.Rad2Deg; 
			transform.rotation = Quaternion.Euler(0,0,angle);

			if(lead.activeInHierarchy){
				aimStar.transform.position = (Vector2)Camera.main.ScreenToWorldPoint(Input.mousePosition);
				aimStar.transform.rotation = Quaternion.Euler(0,0,0);
			}else{
				arrowLine.SetActive(true);
			}

			
			
		}
		if (Input.GetMouseButtonUp(0))
		{
			// One second after release, the line comes back and the star hides.
			Invoke("setAimHide",1);
		}
	}

	private void setAimHide(){
		arrowLine.SetActive(true);
		aimStar.SetActive(false);
	} 
}
