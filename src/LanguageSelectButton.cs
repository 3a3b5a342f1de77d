/*
 * A language list item. It shows one language name and sets that name as the current localization
 * language when clicked. It tints its sprite black while its language is the current one and white
 * otherwise, and it updates on every language change while enabled.
 */
using UnityEngine;

public class LanguageSelectButton : BaseScrollViewItem {
	public UISprite sp;
	public UILabel lb;
	
	void OnEnable() {
		Localization.onLanguageChanged += OnLanguageChanged;
		OnLanguageChanged(Localization.language);
	}
	
	void OnDisable() {
		Localization.onLanguageChanged -= OnLanguageChanged;
	}

	public override void InitWithIndex(int index) {
		lb.text = SelectLanguageViewController.languages[index];
		// The colour is refreshed here because OnEnable may have run before the label held this
		// item's language.
		OnLanguageChanged(Localization.language);
	}

	void OnClick() {
		Localization.language = lb.text;
	}

	void OnLanguageChanged(string l) {
		if (l == lb.text) {
			sp.color = Color.black;
		} else {
			sp.color = Color.white;
		}
	}
}
