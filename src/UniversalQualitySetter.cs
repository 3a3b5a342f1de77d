/*
 * Deactivates object lists according to quality level. Below level 2 the low-level list is
 * switched off, levels 2 and 3 switch off the middle-level list, and levels 4 and up change
 * nothing.
 */
using UnityEngine;

public class UniversalQualitySetter : BaseQualitySetter
{
    public GameObject[] lowLevelDisableObjects;
    public GameObject[] middleLevelDisableObjects;

    protected override void OnQualityChanged (int level)
    {
        if (level < 2) {
            // Only the low list is handled at levels 0–1, so it should include anything in the
            // middle list that must also go at low quality.
            foreach (GameObject go in lowLevelDisableObjects) {
                go.SetActive (false);
            }
        } else if (level < 4) {
            foreach (GameObject go in middleLevelDisableObjects) {
                go.SetActive (false);
            }
        }
    }
}
