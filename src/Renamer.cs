/*
 * Editor-time tool: while rename is ticked, every frame it renumbers all direct children using the
 * first child's name as a template.
 */
using UnityEngine;

[ExecuteInEditMode]
public class Renamer : MonoBehaviour {
    public bool rename;
    private void Update()
    {
        if (!rename)
        {
            return;
        }
        Rename();
    }
    private void Rename()
    {
        if (transform.childCount == 0)
        {
            return;
        }
        string name = transform.GetChild(0).name;
        // Strips every '1' from the template, so children under "1Crate" become "1Crate", "2Crate"
        // and so on.
        name = name.Replace("1", string.Empty);
        int N = transform.childCount;
        for (int i = 0; i < N; i++)
        {
            Transform child = transform.GetChild(i);
            child.name = (i + 1).ToString() + name;
        }
    }
}
