using UnityEngine;

public class DestroyTips : MonoBehaviour {

	// Use this for initialization
	void Start () {

        // The tip removes itself 2 seconds after it is created.
        Invoke("DestroyTip", 2.0F);

  
	}


    void DestroyTip()
    {
        Destroy(this.gameObject);
    }

	// Update is called once per frame
	void Update () {
	
	}
}
