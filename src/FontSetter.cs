/*
 * Whenever UILocalize reports a label change, this swaps the label's bitmap font, size and line
 * spacing to match the current language. Chinese, Traditional Chinese, Korean and Japanese get
 * their own fonts with zero line spacing. Every other language falls back to the English font and
 * the inspector's lineSpace. Labels without a bitmap font are left untouched.
 */
using UnityEngine;

public class FontSetter : MonoBehaviour
{
	/// <summary>
	/// This is private and never set to true in this class, so the swap runs for every label that
	/// already has a bitmap font.
	/// </summary>
	private static bool useDynamicFont = false;
	public int lineSpace;

	UILocalize localize;
	
	void Awake(){
		localize = GetComponent<UILocalize>();
		if (localize != null)
		{
			localize.onLabelChange += ChangeFont;
		}
	}

	void OnDestroy(){
		if (localize != null)
		{
			localize.onLabelChange -= ChangeFont;
		}
	}

	public void ChangeFont(UILabel label)
	{
		if(!useDynamicFont && label.bitmapFont != null)// 没有特殊的情况不使用动态字体, 这样才能设置线间距
		{
			if (Localization.language == "中文")
			{
				label.bitmapFont = Resources.Load<UIFont>(ResourcePath.bmFontRoot + "Cn");
				label.fontSize = 60;
				label.spacingY = 0;
			}
			else if (Localization.language == "繁體中文")
			{
				label.bitmapFont = Resources.Load<UIFont>(ResourcePath.bmFontRoot + "CnTrd");
				label.fontSize = 68;
				label.spacingY = 0;
			}
			else if (Localization.language == "한국어")
			{
				label.bitmapFont = Resources.Load<UIFont>(ResourcePath.bmFontRoot + "Korean");
				label.fontSize = 68;
				label.spacingY = 0;
			}
			else if (Localization.language == "日本語")
			{
				label.bitmapFont = Resources.Load<UIFont>(ResourcePath.bmFontRoot + "Japanese");
				label.fontSize = 68;
				label.spacingY = 0;
			}
			else
			{
				label.bitmapFont = Resources.Load<UIFont>(ResourcePath.bmFontRoot + "En");
				label.fontSize = 70;
				label.spacingY = lineSpace;
			}
		}
	}
}
