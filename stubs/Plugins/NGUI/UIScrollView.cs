// Replacement for NGUI: UIScrollView, SpringPanel, UICenterOnChild, UICenterOnClick and UIGrid.
using UnityEngine;

[RequireComponent(typeof(UIPanel))]
public class UIScrollView : MonoBehaviour
{
	public enum Movement { Horizontal, Vertical, Unrestricted }
	public delegate void OnDragNotification();

	public Movement movement = Movement.Horizontal;
	public bool constraintInBound = false;
	public Vector2 settedBoundmax;

	public event OnDragNotification onUpdateScrollBarPos;
	public event OnDragNotification onSpringPanelFinished;

	public UIPanel panel { get { return GetComponent<UIPanel>(); } }
	public bool canMoveHorizontally { get { return movement != Movement.Vertical; } }
	public bool canMoveVertically { get { return movement != Movement.Horizontal; } }

	// Called whenever the panel's view moves.
	internal void UpdateScrollbars() { if (onUpdateScrollBarPos != null) onUpdateScrollBarPos(); }

	internal void SpringFinished() { if (onSpringPanelFinished != null) onSpringPanelFinished(); }
}

// Moves a panel to a local position with a spring (unscaled time), keeping the visible area on screen
// by moving its clip offset the other way.
public class SpringPanel : MonoBehaviour
{
	public Vector3 target;
	public float strength = 10f;

	public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
	{
		SpringPanel sp = go.GetComponent<SpringPanel>();
		if (sp == null) sp = go.AddComponent<SpringPanel>();
		sp.target = pos;
		sp.strength = strength;
		sp.enabled = true;
		return sp;
	}

	void Update()
	{
		Vector3 before = transform.localPosition;
		Vector3 after = Vector3.Lerp(before, target, 1f - Mathf.Exp(-strength * Time.unscaledDeltaTime));
		bool done = (after - target).sqrMagnitude < 0.01f;
		if (done) after = target;
		transform.localPosition = after;
		UIPanel panel = GetComponent<UIPanel>();
		UIScrollView sv = GetComponent<UIScrollView>();
		if (panel != null) panel.clipOffset -= new Vector2(after.x - before.x, after.y - before.y);
		else if (sv != null) sv.UpdateScrollbars();
		if (done)
		{
			enabled = false;
			if (sv != null) sv.SpringFinished();
		}
	}
}

// Centres the child (of this object) nearest to the panel's centre, then sends it "OnWillBeCenter".
public class UICenterOnChild : MonoBehaviour
{
	public float springStrength = 8f;
	public bool useSettedMaxCound = false;
	public int settedMaxCound = 0;

	bool mStarted = false;

	void Start() { mStarted = true; Recenter(); }
	void OnEnable() { if (mStarted) Recenter(); }

	public void Recenter()
	{
		UIPanel panel = NGUITools.FindInParents<UIPanel>(gameObject);
		if (panel == null) return;
		Vector3 centre = panel.cachedTransform.TransformPoint(panel.clipOffset);
		int count = transform.childCount;
		if (useSettedMaxCound) count = Mathf.Min(count, settedMaxCound + 1);
		Transform best = null;
		float bestDist = float.MaxValue;
		for (int i = 0; i < count; ++i)
		{
			Transform t = transform.GetChild(i);
			if (!t.gameObject.activeInHierarchy) continue;
			float d = (t.position - centre).sqrMagnitude;
			if (d < bestDist) { bestDist = d; best = t; }
		}
		if (best != null) CenterOn(best);
	}

	public void CenterOn(Transform target)
	{
		UIPanel panel = NGUITools.FindInParents<UIPanel>(gameObject);
		if (panel == null || target == null) return;
		Move(panel, target, springStrength);
		target.gameObject.SendMessage("OnWillBeCenter", SendMessageOptions.DontRequireReceiver);
	}

	// Springs the panel so that target sits at the centre of its visible area (on the axes it may move).
	internal static void Move(UIPanel panel, Transform target, float strength)
	{
		Transform pt = panel.cachedTransform;
		Vector3 offset = pt.InverseTransformPoint(target.position) - (Vector3)panel.clipOffset;
		UIScrollView sv = panel.GetComponent<UIScrollView>();
		if (sv != null && !sv.canMoveHorizontally) offset.x = 0f;
		if (sv != null && !sv.canMoveVertically) offset.y = 0f;
		offset.z = 0f;
		SpringPanel.Begin(panel.gameObject, pt.localPosition - offset, strength);
	}
}

// A click on an item centres it through the UICenterOnChild above it, or springs the panel directly.
public class UICenterOnClick : MonoBehaviour
{
	void OnClick() { Center(); }

	public void Center()
	{
		UICenterOnChild center = NGUITools.FindInParents<UICenterOnChild>(gameObject);
		if (center != null && center.enabled) { center.CenterOn(transform); return; }
		UIPanel panel = NGUITools.FindInParents<UIPanel>(gameObject);
		if (panel != null) UICenterOnChild.Move(panel, transform, 10f);
	}
}

// Lays out the children in cells, in sibling order, starting at the local origin and growing right/down.
public class UIGrid : MonoBehaviour
{
	public enum Arrangement { Horizontal, Vertical }

	public Arrangement arrangement = Arrangement.Horizontal;
	public int maxPerLine = 0;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public bool hideInactive = true;

	void Start() { Reposition(); }

	public void Reposition()
	{
		int x = 0, y = 0;
		for (int i = 0; i < transform.childCount; ++i)
		{
			Transform t = transform.GetChild(i);
			if (hideInactive && !t.gameObject.activeSelf) continue;
			float z = t.localPosition.z;
			t.localPosition = arrangement == Arrangement.Horizontal
				? new Vector3(cellWidth * x, -cellHeight * y, z)
				: new Vector3(cellWidth * y, -cellHeight * x, z);
			if (++x >= maxPerLine && maxPerLine > 0) { x = 0; ++y; }
		}
	}
}
