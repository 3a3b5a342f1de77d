using UnityEngine;
using System.IO;

public class OffsetChanger : MonoBehaviour 
{
	public TextAsset fontInfo;
	public int offset = 6;
	void Start() 
	{
		string path = Application.dataPath + "/" + fontInfo.name + ".fnt";
		string text = fontInfo.text;
		string w = "yoffset=";
		int i = 0;
		int index = -1;

		while((index =  text.IndexOf(w, i)) >= 0)
		{
			index = text.IndexOf(w, i);
			int j = index + w.Length;
			bool minus = text[j] == '-';
			int t = minus ? 0 : text[j] - '0';
			int m = 1;
			for(; text[j + m] >= '0' && text[j + m] <= '9'; m++)
			{
				t = t * 10 + (text[j + m] - '0');
			}
			text = text.Remove(j, m);
			text = text.Insert(j, ((minus ? -t : t)  - offset).ToString());
			i = j;
		}
		File.WriteAllText(path, text, System.Text.Encoding.UTF8);

		print ("Offset font created");
	}
}
