/*
 * Picks the view the home scene opens with from static fields read at Start: a requested State
 * with its stage and level, a pending daily bonus prompt, and a VIP store prompt. GotoTargetView
 * checks these in a fixed priority and opens at most one target. It snaps the camera to that
 * view's anchor through InitCamera before asking the control center to show the view.
 */
using UnityEngine;

public class HomeSceneController : BaseSceneController
{
    public enum State
    {
        Normal,
        GotoLevelView,
        ForceGotoLevelView,
        GotoStageView,
        GotoStageViewRandom,
        ForceGotoStageViewRandom,
        GotoUpgradeView,
        GotoSwitchTankView,
        GotoTankStoreViewPackage,
    }

    public BaseViewControlCenter viewControlCenter;
    public LevelViewController levelViewController;
    public StageViewController stageViewController;
    public UpGradeViewController upGradeViewController;
    public BaseViewController switchTankViewController;
    public DailyBonusViewController dailyBonusViewController;

    /// <summary>
    /// Set from DailyBonusController and cleared here once the bonus view has been shown.
    /// </summary>
    public static bool shouldOpenDialyBonusView;
    public static State state;
    public static int stage;
    public static int level;

    /// <summary>
    /// Counts the VIP prompts shown; shouldOpenPurchaseVIPView asks for a prompt only for non-VIP
    /// players when vipCount % 3 is 0.
    /// </summary>
    private static int vipCount = -1;

    public static bool shouldOpenPurchaseVIPView
    {
        get
        {
            if (!TankWorldBase.IsVIP && vipCount % 3 == 0)
            {
                return true;
            }
            return false;
        }
    }

    void Awake()
    {
        // The home scene always starts at normal speed, whatever timeScale was left.
        Time.timeScale = 1;
    }

    protected override void Start()
    {
        base.Start();
        GotoTargetView();
    }

    void GotoTargetView()
    {
        // Forced states take priority over the daily bonus and VIP prompts.
        if (state == State.ForceGotoLevelView)
        {
            GotoLevelView();
            return;
        }

        if (state == State.ForceGotoStageViewRandom)
        {
            GotoStageViewRandom();
            return;
        }

        if (shouldOpenDialyBonusView)
        {
            // Upgrade, switch-tank and store-package requests are not interrupted by the prompts.
            if (state == State.GotoLevelView || state == State.GotoStageView || state == State.GotoStageViewRandom || state == State.Normal)
            {
                InitCamera(dailyBonusViewController);
                viewControlCenter.ShowTargetView(dailyBonusViewController);
                AlertView.CommonShowAlertView(AlertView.AlertViewKey.Alt_DailyBonus, true);
                // Cleared so the bonus view opens once each time the flag is set.
                shouldOpenDialyBonusView = false;
                return;
            }
        }

        if (shouldOpenPurchaseVIPView)
        {
            if (state == State.GotoLevelView || state == State.GotoStageView || state == State.GotoStageViewRandom || state == State.Normal)
            {
                // The VIP prompt opens the store rather than a viewControlCenter target.
                GoToStoreViewButton.instance.GoToStoreView(PurchaseWindow.BuySpecialWindow);
                AlertView.CommonShowAlertView(AlertView.AlertViewKey.Alt_VIPRecommend, true);
                vipCount++;
                return;
            }
        }

        switch (state)
        {
            case State.GotoLevelView:
            case State.ForceGotoLevelView:
                GotoLevelView();
                break;
            case State.GotoStageView:
                InitCamera(stageViewController);
                viewControlCenter.ShowTargetView(stageViewController);
                break;
            case State.GotoStageViewRandom:
            case State.ForceGotoStageViewRandom:
                GotoStageViewRandom();
                break;
            case State.GotoUpgradeView:
                InitCamera(upGradeViewController);
                viewControlCenter.ShowTargetView(upGradeViewController);
                break;
            case State.GotoSwitchTankView:
                InitCamera(switchTankViewController);
                viewControlCenter.ShowTargetView(switchTankViewController);
                break;
            // GotoTankStoreViewPackage and Normal land here and open nothing from this method.
            default:
                break;
        }
    }

    void InitCamera(BaseViewController vc)
    {
        CameraController cc = CameraController.instance;
        // Reparenting the camera's tween transform to the view's camT with a zero local pose
        // places the camera at that anchor at once, without a tween.
        cc.tweenTransform.transform.parent = vc.camT;
        cc.tweenTransform.transform.localPosition = Vector3.zero;
        cc.tweenTransform.transform.localRotation = Quaternion.identity;
    }

    void GotoLevelView()
    {
        // Passes stage and level through LevelViewController's statics before the view is shown.
        LevelViewController.stageIndex = stage;
        LevelViewController.LocateLevelIndex = level;
        InitCamera(levelViewController);
        viewControlCenter.ShowTargetView(levelViewController);
    }

    void GotoStageViewRandom()
    {
        StageViewController.LocateAtRandomButton = true;
        InitCamera(stageViewController);
        viewControlCenter.ShowTargetView(stageViewController);
    }
}
