/*
 * Answers a wrong switch order by spawning one enemy tank at each root position. An OrderSwitch
 * reaches it through SendMessage by method name.
 */
using System.Collections.Generic;
using UnityEngine;

public class OrderDoorOnWrongOrderReceiver : TankWorldBase
{
    public Transform[] tankRoots;

    public GameObject tankPrefab;

    public Transform enemyTankRoot;

    /// <summary>
    /// This list holds the tanks from the last wave. Entries turn null once those tanks are
    /// destroyed.
    /// </summary>
    List<GameObject> tankList = new List<GameObject>();

    public void OnWrongOrder()
    {
        // Destroyed tanks are pruned first. A new wave spawns only after the whole previous wave
        // is gone, so repeated mistakes cannot pile up enemies.
        for (int i = tankList.Count - 1; i >= 0; i--)
        {
            if (tankList[i] == null)
                tankList.RemoveAt(i);
        }
        if (tankList.Count > 0)
            return;
        foreach (Transform root in tankRoots)
        {
            GameObject enemy = InstantiateAndSetRoot(tankPrefab, enemyTankRoot);
            enemy.transform.position = root.position;
            tankList.Add(enemy);
        }

        if (audioSource != null)
        {
            audioSource.Play();
        }
    }
}
