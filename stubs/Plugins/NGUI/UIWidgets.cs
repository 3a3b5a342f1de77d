// Replacement for NGUI: widgets, panel, input, font and camera; they keep the values the game sets and reads.
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
	public abstract float alpha { get; set; }
	public Transform cachedTransform { get { return transform; } }
}

public class UIWidget : UIRect
{
	public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

	[SerializeField] protected Color mColor = Color.white;
	[SerializeField] protected Pivot mPivot = Pivot.Center;
	[SerializeField] protected int mWidth = 100;
	[SerializeField] protected int mHeight = 100;

	public Color color { get { return mColor; } set { mColor = value; } }
	public override float alpha { get { return mColor.a; } set { mColor.a = value; } }
	public Pivot pivot { get { return mPivot; } set { mPivot = value; } }
	public int width { get { return mWidth; } set { mWidth = value; } }
	public int height { get { return mHeight; } set { mHeight = value; } }
	public Vector2 localSize { get { return new Vector2(mWidth, mHeight); } }

	public void SetDimensions(int w, int h) { width = w; height = h; }

	// No atlas art here, so the size a sprite would snap to is unknown: the size stays.
	public virtual void MakePixelPerfect() { }
}

public class UILabel : UIWidget
{
	[SerializeField] string mText = "";
	[SerializeField] UIFont mFont;
	[SerializeField] int mFontSize = 16;
	[SerializeField] int mSpacingY;

	public string text { get { return mText; } set { mText = value ?? ""; } }
	public UIFont bitmapFont { get { return mFont; } set { mFont = value; } }
	public int fontSize { get { return mFontSize; } set { mFontSize = value; } }
	public int spacingY { get { return mSpacingY; } set { mSpacingY = value; } }

	// Without glyph data: a wide (CJK) character is fontSize wide, any other half of it.
	public Vector2 printedSize
	{
		get
		{
			if (mText.Length == 0) return Vector2.zero;
			string[] lines = mText.Split('\n');
			float w = 0f;
			foreach (string line in lines)
			{
				float lw = 0f;
				foreach (char c in line) lw += c >= '\u2E80' ? mFontSize : mFontSize * 0.5f;
				w = Mathf.Max(w, lw);
			}
			return new Vector2(w, lines.Length * mFontSize + (lines.Length - 1) * mSpacingY);
		}
	}
}

public class UISprite : UIWidget
{
	[SerializeField] string mSpriteName = "";
	[SerializeField] float mFillAmount = 1f;

	public string spriteName { get { return mSpriteName; } set { mSpriteName = value; } }
	public float fillAmount { get { return mFillAmount; } set { mFillAmount = Mathf.Clamp01(value); } }
}

public class UIPanel : UIRect
{
	[SerializeField] float mAlpha = 1f;
	[SerializeField] Vector2 mClipOffset = Vector2.zero;

	public override float alpha { get { return mAlpha; } set { mAlpha = Mathf.Clamp01(value); } }

	// Centre of the visible area in the panel's own space; moving it tells the scroll view.
	public Vector2 clipOffset
	{
		get { return mClipOffset; }
		set
		{
			if (mClipOffset == value) return;
			mClipOffset = value;
			UIScrollView sv = GetComponent<UIScrollView>();
			if (sv != null) sv.UpdateScrollbars();
		}
	}
}

public class UIInput : MonoBehaviour
{
	public UILabel label;
	[SerializeField] string mDefaultText = "";

	// The label shows the default text while nothing else has been typed into it.
	public string defaultText
	{
		get { return mDefaultText; }
		set
		{
			if (label != null && (string.IsNullOrEmpty(label.text) || label.text == mDefaultText)) label.text = value;
			mDefaultText = value;
		}
	}
}

public class UIFont : MonoBehaviour { }

public class UICamera : MonoBehaviour { }
