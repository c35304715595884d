/*
 * Fills an acknowledgement display for one sign-in day: Start reads the static day set by DaySign,
 * finds that day's SignItem slot, and copies its item sprite name, size and count label text.
 */
using UnityEngine;

public class PrizeSure : MonoBehaviour {

    public UISprite sprite;
    public UILabel numLabel;

    public static int day;
	// Use this for initialization
	void Start () 
    {
        Debug.Log(this.gameObject);
        UISprite itemSprite = GameObject.Find("SignItem" + day + "/ItemImg").GetComponent<UISprite>();
        sprite.spriteName = itemSprite.spriteName;
        sprite.width = itemSprite.width;
        sprite.height = itemSprite.height;
        numLabel.text = GameObject.Find("SignItem" + day + "/ItemNum").GetComponent<UILabel>().text;
	}
	// Update is called once per frame
	void Update () {
	    
	}
}
