/*
 * One stage entry in the stage scroll list. Its stage index doubles as a tank type, so centering
 * or clicking it makes that tank current. InitWithIndex sets the entrance tweens, the localization
 * keys and the lock state. A click near the centre on an unlocked stage, or on any stage in
 * develop mode, opens the level view. A locked stage shows an alert whose answer opens the tank
 * intro view.
 */
using UnityEngine;

public class StageButton : BaseScrollViewItem
{
    const float deltaDelayTime = 0.1f;
    const float basicDelay = 0.4f;
	
	public int stageIndex;
	public TweenPosition tp;
	public TweenAlpha ta;
	public UILocalize title;
	public UILocalize stageLabel;
	public UISprite sp;
	public BaseViewControlCenter viewControlCenter;
    public bool unlocked;
    public UISprite lockSprite;
    public Color highLightColor;
    public float centerIndex;

    bool initedTween;

	public override void InitWithIndex(int index)
	{
        #region tween

        // Runs once, because a second pass would add the position to from again.
        if (!initedTween)
        {
            // 因为各种问题，取 to 为实际初始位置，from 为 from 加 to
            tp.to = transform.localPosition;
            tp.from = tp.from + transform.localPosition;

            initedTween = true;
        }

        // Entering forward staggers by index after a 0.4 second base, so index 3 waits 0.7
        // seconds; going back uses the stagger alone.
        if (StageViewController.forward)
        {
            tp.delay = basicDelay + index * deltaDelayTime;
            ta.delay = basicDelay + index * deltaDelayTime;
            
        }
        else
        {
            tp.delay = ta.delay = 0 + index * deltaDelayTime;
        }
        #endregion


		stageIndex = index;
		// The keys are one-based, so index 0 uses Stage1Title and Stage1.
		title.key = "Stage" + (index + 1) + "Title";
		stageLabel.key = "Stage"+(index+1);
		
		
		name = index + "Stage";
		
        unlocked = DataBaseController.IfStageUnlocked(stageIndex);

        lockSprite.gameObject.SetActive(!unlocked);
	}

    public override void CheckCloseToCenter(float i)
    {
        centerIndex = i;
        Color color = 
            
            // 从选中颜色变为黑色
            Color.Lerp(highLightColor, Color.black, centerIndex);
        color.a = sp.color.a;
        sp.color = color;
    }

	public void OnClick()
	{
        // The tank becomes current even when the click is then ignored.
        SetCurrentTank();
        // centerIndex comes from CheckCloseToCenter; only items within half a step of the centre
        // react.
        if (centerIndex >= 0.5f)
        {
            return;
        }

        if (unlocked || TankWorldBase.DevelopMode)
		{
			// Set before showing, because the level view reads it when presented.
			LevelViewController.stageIndex = stageIndex;
            viewControlCenter.ShowTargetView(LevelViewController.instance);
		}
		else
		{
            AlertView.CommonShowAlertView(AlertView.AlertViewKey.Alt_TankNotUnlock, true);
            // The handler unsubscribes itself after the alert closes.
            AlertView.onAlertViewCallBack += OnAlertViewCallBack;
		}
	}

    public override void OnWillBeCenter()
    {
        SetCurrentTank();
    }

    void SetCurrentTank()
    {
        if (TankWorldBase.CurrentTank != (TankType)stageIndex)
        {
            TankWorldBase.CurrentTank = (TankType)stageIndex;
        }
    }

    void OnAlertViewCallBack(bool confirm)
    {
        // Any answer to the alert opens the tank intro view.
        StageViewController.instance.PresentIntroTankView();
        AlertView.onAlertViewCallBack -= OnAlertViewCallBack;
    }
}
