/*
 * Reapplies the saved music-off setting in each scene holding this component, muting the audio
 * already present on both Awake and Start.
 */
using UnityEngine;

public class MusicControl : MonoBehaviour {

	// Use this for initialization
	void Start () {
		if (Common.instance.GetMusicOn () == 0) {
			Common.instance.TurnOnMusic (false);
		}
	}
	
	public void Awake () {
		if (Common.instance.GetMusicOn () == 0) {
			Common.instance.TurnOnMusic (false);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
