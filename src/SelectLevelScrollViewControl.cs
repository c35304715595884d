/*
 * On start, scrolls the level-select view to the saved world: 15 units per world, plus half a
 * world when the saved level is past 6. For example, world 3 with level 8 gives 30 + 7.5 = 37.5.
 */
using UnityEngine;

public class SelectLevelScrollViewControl : MonoBehaviour {

	private UIScrollView scrollView;
	private const float worldHeight = 15;
	// Use this for initialization
	void Start () {
		float pos ;
		//set showing world
		int showWorld= Common.instance.GetCurWorld();
		int showLevel=Common.instance.GetCurLevel();
		pos = worldHeight*(showWorld-1);
		if (showLevel >6)
		{
			pos += 7.5f;
		}
		
		scrollView = this.GetComponent<UIScrollView>();
		//move btn area
		scrollView.Scroll(pos);
		scrollView.UpdatePosition();
	}
	
	// Update is called once per frame
	void Update () {
	}
}
