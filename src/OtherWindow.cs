using UnityEngine;

/// <summary>
/// Clears any leftover replay window and turns off scale feedback on the replay and back buttons
/// while this window is open.
/// </summary>
public class OtherWindow : MonoBehaviour {

	// Use this for initialization
	void Start () 
    {
        GameObject obj = GameObject.Find("pub_ReplayWindow(Clone)");
        if (obj != null)
        {
            Destroy(obj);
        }

        // GameObject.Find returns null when the button is missing (a diamond level hides
        // BtnReplay), so GetComponent is only called on a button that was found.
        UIButtonScale button1 = GameObject.Find("BtnReplay")?.GetComponent<UIButtonScale>();
        if (button1 != null)
        {
            button1.enabled = false;
        }

        UIButtonScale button2 = GameObject.Find("BtnBack")?.GetComponent<UIButtonScale>();
        if (button2 != null)
        {
            button2.enabled = false;
        }
	}
	
	// Update is called once per frame
	void Update () {
	    
	}
}
