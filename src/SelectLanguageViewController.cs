/*
 * On its first presentation, copies the known languages into the static array that items read and
 * builds one list item per language; later presentations reuse those items.
 */
using UnityEngine;

public class SelectLanguageViewController : BaseScrollViewController {
	public static string[] languages;
	bool inited = false;

	public override void PresentView(bool present) {
		if (present && !inited) {
			languages = Localization.knownLanguages;
			InitItemListWithCount(languages.Length);
			inited = true;
		}
		base.PresentView(present);
	}
}
