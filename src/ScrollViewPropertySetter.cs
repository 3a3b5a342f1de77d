/*
 * On Awake, pushes the bound limit and the maximum child index into the referenced scroll view and
 * center-on-child components, and turns on their constrained modes.
 */
using UnityEngine;

public class ScrollViewPropertySetter : MonoBehaviour
{
	public UIScrollView scrollView;
	public Vector2 settedBoundMax;
	public int maxChildIndex;
	public UICenterOnChild centerOnChild;
	
	void Awake(){
		scrollView.constraintInBound = true;
		scrollView.settedBoundmax = settedBoundMax;
		centerOnChild.useSettedMaxCound = true;
		centerOnChild.settedMaxCound = maxChildIndex;
	}
}
