// Stand-in for NGUI: the widgets, panels and input members the game's UI scripts use; nothing is drawn.
using System.Text.RegularExpressions;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	[SerializeField] Color mColor = Color.white;
	public Color color { get { return mColor; } set { mColor = value; } }
	public float alpha { get { return mColor.a; } set { mColor.a = value; } }
}

public class UILabel : UIWidget { public string text = ""; }
public class UISprite : UIWidget { }
public class UIFilledSprite : UISprite { }
public class UIRoot : MonoBehaviour { }
public class UIAtlas : MonoBehaviour { public UIAtlas replacement; public float pixelSize = 1f; }
public class UIFont : MonoBehaviour { public UIFont replacement; public float pixelSize = 1f; }

public class UIPanel : MonoBehaviour
{
	public float alpha = 1f;
	public Vector4 clipRange;
}

public class UIDraggablePanel : MonoBehaviour
{
	public UIPanel panel { get { return GetComponent<UIPanel>(); } }
}

public class UISlider : MonoBehaviour
{
	public Transform foreground;
	public float sliderValue = 1f;
}

/// <summary>
/// Lays out its active children in name order along x, one cellWidth apart, when repositionNow is set.
/// </summary>
public class UIGrid : MonoBehaviour
{
	public float cellWidth = 200f;
	public bool repositionNow;

	void Update()
	{
		if (!repositionNow) return;
		repositionNow = false;
		var children = new System.Collections.Generic.List<Transform>();
		for (int i = 0; i < transform.childCount; i++)
			if (transform.GetChild(i).gameObject.activeSelf) children.Add(transform.GetChild(i));
		children.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
		for (int i = 0; i < children.Count; i++)
			children[i].localPosition = new Vector3(i * cellWidth, 0f, children[i].localPosition.z);
	}
}

public class UICheckbox : MonoBehaviour
{
	public bool isChecked = true;
	public GameObject eventReceiver;
	public string functionName = "OnActivate";

	void OnClick()
	{
		if (!enabled) return;
		isChecked = !isChecked;
		if (eventReceiver != null && !string.IsNullOrEmpty(functionName))
			eventReceiver.SendMessage(functionName, isChecked, SendMessageOptions.DontRequireReceiver);
	}
}

public class UIButtonMessage : MonoBehaviour
{
	public GameObject target;
	public string functionName;

	void OnClick()
	{
		if (enabled && !string.IsNullOrEmpty(functionName))
			(target != null ? target : gameObject).SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
	}
}

/// <summary>
/// Input: the host taps an object, which gets NGUI's hover, press and click messages.
/// </summary>
public class UICamera : MonoBehaviour
{
	static GameObject mHighlighted;

	public static bool IsHighlighted(GameObject pgo) { return pgo != null && mHighlighted == pgo; }

	public static void Tap(GameObject pgo)
	{
		mHighlighted = pgo;
		pgo.SendMessage("OnHover", true, SendMessageOptions.DontRequireReceiver);
		pgo.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
		pgo.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
		pgo.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		mHighlighted = null;
	}
}

public static class NGUITools
{
	/// <summary>
	/// Activates or deactivates the object; an activated object whose children are all inactive gets them activated too.
	/// </summary>
	public static void SetActive(GameObject pgo, bool pstate)
	{
		pgo.SetActive(pstate);
		if (!pstate) return;
		Transform t = pgo.transform;
		for (int i = 0; i < t.childCount; i++)
			if (t.GetChild(i).gameObject.activeSelf) return;
		for (int i = 0; i < t.childCount; i++) SetActive(t.GetChild(i).gameObject, true);
	}
}

public static class NGUIMath
{
	// Label size in its local space: one unit per line (its scale is the font size), glyphs half as wide.
	const float GlyphWidth = 0.5f;

	/// <summary>
	/// Bounds of the labels under pchild (colour tags left out, centred on each label) in proot's space.
	/// </summary>
	public static Bounds CalculateRelativeWidgetBounds(Transform proot, Transform pchild)
	{
		Bounds b = new Bounds(Vector3.zero, Vector3.zero);
		bool first = true;
		foreach (UILabel label in pchild.GetComponentsInChildren<UILabel>())
		{
			string[] lines = Regex.Replace(label.text ?? "", @"\[([0-9a-fA-F]{6}|-)\]", "").Split('\n');
			int width = 0;
			foreach (string line in lines) width = Mathf.Max(width, line.Length);
			Vector3 half = new Vector3(width * GlyphWidth, lines.Length, 0f) * 0.5f;
			for (int i = 0; i < 4; i++)
			{
				Vector3 corner = new Vector3(i % 2 == 0 ? -half.x : half.x, i < 2 ? -half.y : half.y, 0f);
				Vector3 p = proot.InverseTransformPoint(label.transform.TransformPoint(corner));
				if (first) b = new Bounds(p, Vector3.zero); else b.Encapsulate(p);
				first = false;
			}
		}
		return b;
	}
}
