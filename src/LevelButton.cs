/*
 * A single level entry in the level scroll list. InitWithIndex sets the entrance tween delays, the
 * mission label, and the lock and cube icons from the database. OnClick spends gasoline unless the
 * player is VIP and then loads the level. When gasoline runs out, it asks through an alert whether
 * to pay with a cube instead. The static currentLocateIndex is shared by every button, so the
 * delays fan out from the item the list is centred on.
 */
using UnityEngine;

public class LevelButton : BaseScrollViewItem
{
    const float delayTime = 0.5f;
    const float deltaDelayTime = 0.1f;

	/// <summary>
	/// Set by the level view before the items are built, and by OnWillBeCenter while scrolling.
	/// </summary>
	public static int currentLocateIndex;
	public int levelIndex;
	public TweenPosition tp;
	public TweenAlpha ta;
	public UILabel lb;
	public UISprite locksp;
	public UISprite cubeSp;
	public Color highLightColor = Color.white;
	public UISprite bgSp;

    bool unlocked;
    
	public override void InitWithIndex(int index)
	{
		// Clamping keeps the five items around the centre at rounds 0 to 4, even near the list
		// ends. For example, locate index 0 with 10 levels gives centre 2, so item 0 gets round 0.
		int currentCenterItemIndex = Mathf.Clamp(currentLocateIndex, 2, LevelViewController.levelCount-2);
		int distance = index - currentCenterItemIndex;
		int round = distance+2;

        // Items outside the five around the centre get no stagger.
        if (round < 0 || round > 4)
        {
            round = 0;
        }
		// Only entering forward adds the base delay; going back starts at once.
		float initialDelay = LevelViewController.forward ? delayTime : 0f;

        // Example: forward, with the index equal to the centre, gives round 2 and a delay of 0.5 +
        // 0.2 = 0.7 seconds.
        tp.delay = initialDelay + round * deltaDelayTime;
        ta.delay = initialDelay + round * deltaDelayTime;

		levelIndex = index;
		// The label is one-based, so index 0 shows Mission 1.
		lb.text = Localization.Get("Mission")+" "+(levelIndex+1);
		
		name = index + "Level";
		
		GetComponent<FontSetter>().ChangeFont(lb);

        // Cached for OnClick, which lets locked levels through only in develop mode.
        unlocked = DataBaseController.IfStageLevelUnlocked(LevelViewController.stageIndex, levelIndex);
        
        locksp.gameObject.SetActive(!unlocked);
        
        // The cube icon shows only on unlocked levels.
        if (unlocked && DataBaseController.IfStageLevelGotCube(LevelViewController.stageIndex, levelIndex))
		{
			cubeSp.gameObject.SetActive(true);
		}
		else
		{
			cubeSp.gameObject.SetActive(false);
		}
        
        

	}

	public void OnClick()
	{
        if (unlocked || TankWorldBase.DevelopMode) 
		{
            if (!TankWorldBase.IsVIP)
            {
                // The result of ConsumeOnce alone decides whether the level loads now or the cube
                // query appears.
                bool hasEnoughGasoline = TankGasolineController.Instance.ConsumeOnce();
                if (hasEnoughGasoline)
                {
                    LoadSceneController.LoadStageLevel(LevelViewController.stageIndex, levelIndex);
                }
                else
                {
                    AlertView.CommonShowQueryAlertView(AlertView.AlertViewKey.Alt_NoEnergyUseCube);
                    // Subscribes after showing the query; the handler unsubscribes itself on
                    // either answer.
                    AlertView.onAlertViewCallBack += OnAlertViewCallBack;
                }
            }
            else
            {
                LoadSceneController.LoadStageLevel(LevelViewController.stageIndex, levelIndex);
            }
		}
		else
		{//解锁
			AlertView.CommonShowAlertView(AlertView.AlertViewKey.Alt_MissionNotUnlock, true);
		}
	}
	
	public override void CheckCloseToCenter(float i)
	{
		// At i 0 the background gets the full highlight, and at 1 or more it is black, because
		// Color.Lerp clamps i.
		Color color = Color.Lerp(highLightColor, Color.black, i);
		// Keeps the existing alpha, so only the tint changes and the alpha tween is left alone.
		color.a = bgSp.color.a;
		bgSp.color = color;
	}

	public override void OnWillBeCenter()
	{
		currentLocateIndex = levelIndex;
	}

    void OnAlertViewCallBack(bool confirm)
    {
        if (confirm) 
        {
            // Tries to pay the cube price through PurchaseController instead of gasoline.
            var purchaseCallBack = PurchaseController.Purchase(new Currency(CurrencyType.Cube, 0, 1));
            
            if (purchaseCallBack == PurchaseCallBack.Succeed)
            {
                LoadSceneController.LoadStageLevel(LevelViewController.stageIndex, levelIndex);
            }
            else
            {
                // On failure, the level view is dismissed before the purchase window opens.
                LevelViewController.instance.PresentView(false);
                PurchaseController.instance.ShowPurchaseWindow(purchaseCallBack);
                SoundController.Singleton.error.Play();
            }
        }
        // Runs on both answers, so one click never leaves a handler behind.
        AlertView.onAlertViewCallBack -= OnAlertViewCallBack;
    }
}
