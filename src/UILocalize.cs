/*
 * Shows the localized value of key as label text, input placeholder or sprite name. Runs at Start,
 * on later enables and on each Key set, then raises onLabelChange.
 */
using UnityEngine;

[RequireComponent(typeof(UIWidget))]
[ExecuteInEditMode]
[AddComponentMenu("NGUI/UI/Localize")]
public class UILocalize : MonoBehaviour
{
	public delegate void OnLableChange(UILabel lbl);
	
	public string key;
	
	public event OnLableChange onLabelChange;
	
	UILabel label;
	UISprite sp;
	
	public string Key
	{
		get { return key; }
		set { key = value; OnLocalize(); }
	}
	
	/// <summary>
	/// Empty lookups are ignored; a label wins over a sprite, and a sprite is made pixel-perfect
	/// after renaming.
	/// </summary>
	public string value { set { if(!string.IsNullOrEmpty(value)){ if(label==null) label=GetComponent<UILabel>(); if(sp ==null)sp = GetComponent<UISprite>();if(label!=null){UIInput inputLabel = NGUITools.FindInParents<UIInput>(label.gameObject);if(inputLabel!=null&&inputLabel.label == label)inputLabel.defaultText = value;else label.text = value;}else if(sp!=null){sp.spriteName = value;sp.MakePixelPerfect();}}} }
	
	void OnEnable(){if(mStarted)OnLocalize();}
	
	bool mStarted = false;

	void Start ( )
	{

		mStarted = true;
		OnLocalize ();

	}

	public virtual void OnLocalize ( )
	{

		if (label == null) label = GetComponent<UILabel>();
		
		// With no key, the label's current text becomes the key and stays stored.
		if (string.IsNullOrEmpty(key)){ UILabel lbl = GetComponent<UILabel>();if(lbl !=null) key = lbl.text;}
		
		if (!string.IsNullOrEmpty(key)) value = Localization.Get(key);
		
		if(onLabelChange!=null) onLabelChange(label);

	}
}
