/*
 * Wakes a group of child tanks when the player tank enters a box, and tidies up after the group is
 * gone. Start drops the component if no player tank exists, caches the box size and deactivates
 * the children unless keepTankActive is set. Update reacquires a lost player tank and runs the
 * entry check for enemyEnter. Once no children are left, it destroys the grouper and activates
 * activeAfterDestroyGo.
 */
using UnityEngine;

public class TankGrouper : TankWorldBase
{
    public enum ActiveType
    {
        enemyEnter,
        beActive,
    }

    public ActiveType activeType;

    public GameObject activeAfterDestroyGo;

    public BoxCollider boxCollider;

    public bool keepTankActive;
    private bool activeTanks;
    private Transform playerTank;

    private Vector3 boxSize;

	void Start () {
	    GameObject tank = GetPlayerTank();
	    if (tank == null)
	    {
	        Destroy(this);
	        return;
	    }
	    playerTank = tank.transform;
	    boxSize = boxCollider.size;
        if (!keepTankActive)
	    for (int i = 0, c = transform.childCount; i < c; i ++)
        {
            transform.GetChild(i).gameObject.SetActive(false);
        }
	}
	
	// Update is called once per frame
	void Update () {
        if (playerTank == null)
        {
            GameObject tank = GetPlayerTank();
            if (tank != null)
            {
                playerTank = tank.transform;
            }
            else
            {
                return;
            }
        }
	    if (activeType == ActiveType.enemyEnter)
	    {
	        CheckEnemyEnter();
	    }
	    if (transform.childCount == 0)
	    {
	        Destroy(gameObject);
	        if (activeAfterDestroyGo != null)
	            activeAfterDestroyGo.SetActive(true);
	    }
	}

    private void CheckEnemyEnter()
    {
        if (!activeTanks 
            && playerTank != null
            && InBox(playerTank.position, transform.position, boxSize))
        {
            ActiveTanks();
        }
    }

    private void ActiveTanks()
    {
        activeTanks = true;
        for (int i = 0, c= transform.childCount; i < c; i++)
        {
            transform.GetChild(i).gameObject.SetActive(true);
        }
    }
}
