/*
 * Registers ButtonClick as this object's click handler through UIEventListener when the component
 * starts.
 */
using UnityEngine;

public class BtnControl : MonoBehaviour {

	public int type;
	
	void Start () {	
		UIEventListener.Get (gameObject).onClick = ButtonClick;
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void ButtonClick(GameObject button){
	
	}
}
