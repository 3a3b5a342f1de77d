/*
 * At Start, rewrites the font descriptor text by subtracting offset from every yoffset value, then
 * saves it as a .fnt file named after the asset in the data folder.
 */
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
		string key = "yoffset=";
		int i = 0;
		int index = -1;

		while((index =  text.IndexOf(key, i)) >= 0)
		{
			int j = index + key.Length;
			bool minus = text[j] == '-';
			// The number is parsed by hand. For example, with offset 6, yoffset=-3 becomes -3 - 6
			// = -9 and yoffset=12 becomes 6.
			int number = minus ? 0 : text[j] - '0';
			int numberLength = 1;
			for(; text[j + numberLength] >= '0' && text[j + numberLength] <= '9'; numberLength++)
			{
				number = number * 10 + (text[j + numberLength] - '0');
			}
			text = text.Remove(j, numberLength);
			text = text.Insert(j, ((minus ? -number : number)  - offset).ToString());
			// The search resumes at the start of the number just written, after the key, so the
			// same key isn't matched again.
			i = j;
		}
		File.WriteAllText(path, text, System.Text.Encoding.UTF8);

		print ("Offset font created");
	}
}
