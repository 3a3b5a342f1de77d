using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Loads a word list and prints each listed word that appears in a source text. The list is comma-
/// or CRLF-separated and spaces are removed.
/// </summary>
public class ShieldingWordsFilter : MonoBehaviour
{
    public TextAsset shieldingWords;
    public TextAsset originTexts;

    // Use this for initialization
    void Start ()
    {
        string words = shieldingWords.text;
        // All spaces are removed first, so a multi-word entry is matched without its spaces.
        words = words.Replace (" ", string.Empty);
        // Splits on CRLF and commas. Empty pieces from repeated or trailing separators are dropped
        // below.
        string[] wordArray = words.Split (new string[] { "\r\n", "," }, System.StringSplitOptions.None);
        List<string> wordsList = new List<string> ();
        foreach (string word in wordArray) {
            if (!string.IsNullOrEmpty (word)) {
                wordsList.Add (word);
            }
        }

        string str = originTexts.text;
        foreach (string word in wordsList) {
            // A substring match, so a word found inside a longer word is also reported. For
            // example, "ab" is found in "cab".
            int index = str.IndexOf (word);
            if (index >= 0) {
                // 过滤
                print (word);
            }
        }
    }

    // Update is called once per frame
    void Update ()
    {
	
    }
}
