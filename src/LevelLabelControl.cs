using UnityEngine;

public class LevelLabelControl : MonoBehaviour {

	// Use this for initialization
	void Start () {
       
        UILabel levelLabel = GetComponent<UILabel>();

        try
        {
            // Scene names without "_" throw here; the exception is swallowed and the label keeps
            // its prefab text.
            levelLabel.text = "第" + Application.loadedLevelName.Split('_')[1] + "关";
        }
        catch
        {
 
        }

	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
