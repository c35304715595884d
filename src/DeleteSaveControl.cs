/*
 * Wipes all saved PlayerPrefs data on start when delete is set to 1.
 */
using UnityEngine;

public class DeleteSaveControl : MonoBehaviour {
	public int delete; 
	// Use this for initialization
	void Start () {
		if(delete == 1)
			PlayerPrefs.DeleteAll();
	}

	// Update is called once per frame
	void Update () {
	
	}
}
