using UnityEngine;

public class CloseButtonControl : MonoBehaviour
{

    public GameObject CloseObject;

    // Use this for initialization
    void Start()
    {
        UIEventListener.Get(this.gameObject).onClick = ButtonClick;
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Clears the window and press flags first so that input works again once the window is gone.
    /// </summary>
    void ButtonClick(GameObject button)
    {
        GameControl.isWindowOpen = false;
        Common.instance.setInUIPress(false);
        Destroy(CloseObject);
    }


}
