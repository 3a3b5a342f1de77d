/*
 * When the player tank enters, every MonoBehaviour on the target object and its children is
 * enabled. Objects in inactive children are not included in the search.
 */
using UnityEngine;

public class ComponentActiveRegion : PlayerTankEnterDetector
{
    public GameObject go;

    protected override void OnPlayerTankEnter(SkillTankBody playerTankBody)
    {
        MonoBehaviour[] components = go.GetComponentsInChildren<MonoBehaviour>();

        foreach (MonoBehaviour mb in components)
        {
            mb.enabled = true;
        }
    }
}
