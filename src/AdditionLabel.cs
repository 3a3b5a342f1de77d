using UnityEngine;

public class AdditionLabel : MonoBehaviour
{
	public string iosStr;
	public string androidStr;

	UILocalize localize;

	void Awake(){
		localize = GetComponent<UILocalize>();
		if (localize != null)
		{
			localize.onLabelChange += OnLabelChange;
		}
	}

	void OnDestroy(){
		if (localize != null)
		{
			localize.onLabelChange -= OnLabelChange;
		}
	}

	public void OnLabelChange(UILabel label){
		string str = string.Empty;
		#if UNITY_IOS
		str = iosStr;
		#else
		str = androidStr;
		#endif
		label.text = str + label.text;
	}
}
