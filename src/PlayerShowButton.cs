/*
 * Opens a trailer video on click, picking the Chinese or English link from the current
 * localization language.
 */
using UnityEngine;

public class PlayerShowButton : MonoBehaviour
{

	string urlCn = "https://video.example/trailer_cn";
	string urlEn = "https://video.example/trailer_en";

	void OnClick()
	{
		string url = string.Empty;
		
		if (Localization.language == "中文")
		{
			url = urlCn;
		}
		else
		{
			url = urlEn;
		}
		
		Application.OpenURL(url);
	}

}
