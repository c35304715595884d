/*
 * Places the player's role marker and a highlight circle on the level-select map at the furthest
 * level reached, and scrolls the map so that level is in view. Start turns saved progress into a
 * world and an in-world level, then finds the map button named from them. The role either snaps
 * onto that button or, on a fresh unlock, tweens there from the previous level's button while
 * scrolling is switched off. EnableScroll runs afterwards and gives scrolling back to the player.
 */
using UnityEngine;

public class RoleMapControl : MonoBehaviour {

	public GameObject lightCircle;
	public GameObject scrollMap; 
	// Use this for initialization
	void Start () {
	
		// Progress above 75 is treated as 75 for every lookup below, including the unlock-effect
		// key.
		int currentLevel = Common.instance.GetLevelProcess();
		if (currentLevel>75)
		{
			currentLevel = 75;
		}
		//initial first;
		int world = (currentLevel-1)/defines.PER_WORLD_LEVLE_COUNT +1;
		// World and level are 1-based. For example, with 15 levels per world, progress 31 gives
		// world 30/15+1 = 3 and level 31-30 = 1.
		int level = currentLevel - defines.PER_WORLD_LEVLE_COUNT * (world-1);
		int OriginWorld;
		int OriginLevel;
		// On a world's first level, the previous level is the last level of the previous world.
		// OriginWorld is used to name the button that the role starts from in the unlock tween.
		if(level ==1){
			
			OriginWorld = world - 1;
			OriginLevel = defines.PER_WORLD_LEVLE_COUNT;
		}else{
			
			OriginWorld = world;
			OriginLevel = level - 1;
		}
		// Below 8 the map keeps its starting scroll. From 8 to 69 the scroll view moves left by
		// the button's local x and the panel's clip offset moves right by the same amount, so the
		// clipped window follows the content. From 70 on, a fixed offset of 4531 is used, the same
		// value as the last world offset in SelectLevelPageControl.
		if (currentLevel>=8 && currentLevel < 70)
		{		
			// Button names combine the world with the overall progress number, for example
			// slBtn3_31, not with the in-world level.
			Vector2 tmp = GameObject.Find("slBtn"+ world.ToString() + "_" + currentLevel.ToString()).transform.position;
		
			tmp = scrollMap.transform.InverseTransformPoint(tmp);
			UIScrollView sc = scrollMap.GetComponent<UIScrollView>();
			sc.transform.position = tmp;
			UIPanel pc = scrollMap.GetComponent<UIPanel>();
			sc.transform.localPosition = new Vector2(-tmp.x,0);
			pc.clipOffset = new Vector2(tmp.x,0);
			sc.UpdatePosition();
		}else if(currentLevel >= 70){

            Vector2 tmp = GameObject.Find("slBtn" + world.ToString() + "_" + currentLevel.ToString()).transform.position;

            tmp = scrollMap.transform.InverseTransformPoint(tmp);
			UIScrollView sc = scrollMap.GetComponent<UIScrollView>();
			sc.transform.position = tmp;
			UIPanel pc = scrollMap.GetComponent<UIPanel>();
			sc.transform.localPosition = new Vector2(-4531,0);
			pc.clipOffset = new Vector2(4531,0);

			sc.UpdatePosition();
		}
		
		//first level of the first world, nothing to unlock, return;
		if(world ==1 && level ==1)
			return;
		
		//to show the effect of the level unbock,check the saved value
		//effect already shown
		if(Common.instance.GetLevelUnlockEffect("level_" + currentLevel.ToString()) == 0){

			Vector2 tmp = GameObject.Find("slBtn"+ world.ToString() + "_" + currentLevel.ToString()).transform.position;
			// The role sits slightly up and to the right of the button it stands on.
			this.transform.position = new Vector2(tmp.x + 0.012f, tmp.y + 0.06f);
			
			lightCircle.transform.position = tmp;
		//new unlock,just show the effect
		}else{

			// Scrolling is turned off while the role moves, so the map cannot shift under the
			// tween.
			UIScrollView sc = scrollMap.GetComponent<UIScrollView>();
			sc.enabled = false;
			
			//set it to have been shown
			Common.instance.SetLevelUnlockEffect("level_" + currentLevel.ToString(), 0);
			
			// The unlock flag is cleared before the animation runs, so the tween plays only on the
			// first visit after an unlock. The role starts on the previous level's button and
			// moves for 1.5 seconds; scrolling comes back at 1.6 seconds, after the move has
			// ended.
			Vector2 tmp = GameObject.Find("slBtn"+ world.ToString() + "_" + currentLevel.ToString()).transform.position;
			
			//role postion from from pre level
			this.transform.position = GameObject.Find("slBtn"+  OriginWorld.ToString() + "_" + (currentLevel-1).ToString()).transform.position;
			//moving role
			iTween.MoveTo(this.gameObject, new Vector2(tmp.x + 0.012f, tmp.y + 0.06f),1.5f);
			//enable scroll bar
			Invoke("EnableScroll",1.6f);
			//change light circle
			lightCircle.transform.position = GameObject.Find("slBtn"+ world.ToString() + "_" + currentLevel.ToString()).transform.position;	
		}
	}
	/// <summary>
	/// Called through Invoke from Start once the unlock tween has finished.
	/// </summary>
	private void EnableScroll(){
		UIScrollView sc = scrollMap.GetComponent<UIScrollView>();
		sc.enabled = true;
	}
	
	
	// Update is called once per frame
	void Update () {
	}
}
