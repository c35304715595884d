// Stand-in for the NGUI interface plug-in: the widgets and helpers the game's scripts use, holding
// their values. Nothing is drawn; the host clicks a widget by sending it OnClick / OnPress(bool).
using UnityEngine;

public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);
	public delegate void BoolDelegate(GameObject go, bool state);

	public VoidDelegate onClick;
	public BoolDelegate onPress;

	public static UIEventListener Get(GameObject go)
	{
		UIEventListener listener = go.GetComponent<UIEventListener>();
		return listener != null ? listener : go.AddComponent<UIEventListener>();
	}

	void OnClick() { if (onClick != null) onClick(gameObject); }
	void OnPress(bool isPressed) { if (onPress != null) onPress(gameObject, isPressed); }
}

public class UIWidget : MonoBehaviour
{
	public Color color = new Color(1, 1, 1, 1);
	public int width, height;
}

public class UILabel : UIWidget { public string text; }

public class UISprite : UIWidget { public string spriteName; }

public class UI2DSprite : UIWidget { public Sprite sprite2D; }

public class UIButton : MonoBehaviour { public string normalSprite; }

public class UIButtonScale : MonoBehaviour { }

public class UIPlayAnimation : MonoBehaviour { }

public class UIToggle : MonoBehaviour { public bool value; }

public class UISlider : MonoBehaviour { public float value; }

public class UIPanel : MonoBehaviour { public Vector2 clipOffset; }

public class UIScrollView : MonoBehaviour
{
	/// <summary>Moves the content along the scroll axis (y) by the amount.</summary>
	public void Scroll(float delta) { transform.localPosition += new Vector3(0, delta, 0); }
	public void UpdatePosition() { }
}

public class UICamera : MonoBehaviour
{
	public static GameObject hoveredObject;
}

public static class NGUITools
{
	/// <summary>Instantiates the prefab under the parent: local position zero, local scale one, the
	/// parent's layer.</summary>
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = (GameObject)Object.Instantiate(prefab);
		if (parent != null)
		{
			go.transform.parent = parent.transform;
			go.layer = parent.layer;
		}
		go.transform.localPosition = Vector3.zero;
		go.transform.localScale = Vector3.one;
		return go;
	}
}
