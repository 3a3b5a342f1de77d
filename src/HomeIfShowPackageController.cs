/*
 * Offers purchase packages on the home scene. At start, it shows package 1, or otherwise package
 * 3, when the server flags allow it and no daily bonus or VIP view is queued. It shows the VIP
 * view when play is pressed with no energy left, or whenever gasoline runs out. It destroys itself
 * if packages are switched off.
 */
using UnityEngine;

public class HomeIfShowPackageController : MonoBehaviour {

	public static bool masterPackageShowed = false;

	public BaseViewController vipVC;
	public BaseViewController package1VC;
	public BaseViewController package3VC;

	void Start () {
		if (!CommonSwitch.showPackage) {
			Destroy (gameObject);
			return;
		}
		// Both subscriptions are removed in OnDestroy; because of the early return above, an
		// object destroyed at start never subscribes.
		PlayButton.onPlayButtonClick += OnPlayButtonClick;
		TankGasolineController.onConsumeOnceFailed += OnNoEnoughGasoline;

		if (!HomeSceneController.shouldOpenDialyBonusView && !HomeSceneController.shouldOpenPurchaseVIPView) {
			if (HomeSceneController.state == HomeSceneController.State.Normal || HomeSceneController.state == HomeSceneController.State.GotoLevelView || HomeSceneController.state == HomeSceneController.State.GotoStageView) {
				CheckAndShowPackage ();
			}
		}
	}

	void CheckAndShowPackage ()
	{
		// At most one package is shown per check. Setting its Showed flag makes the matching
		// property false until the flags are reset on application resume.
		if (IfShowPackageController.Package1Show) {
			package1VC.PresentView (true);
			IfShowPackageController.package1Showed = true;
		} else if (IfShowPackageController.Package3Show) {
			package3VC.PresentView (true);
			IfShowPackageController.package3Showed = true;
		}
	}

	void OnDestroy () {
		PlayButton.onPlayButtonClick -= OnPlayButtonClick;
		TankGasolineController.onConsumeOnceFailed -= OnNoEnoughGasoline;
	}

	void OnPlayButtonClick ()
	{
		// The VIP offer on play needs zero energy, the server's VIP flag and a player who is not
		// already VIP.
		if (TankGasolineController.Instance.CurrentEnergyCount == 0) {
			if (IfShowPackageController.VipShow && !TankWorldBase.IsVIP) {
				vipVC.PresentView (true);
			}
		}
	}

	void OnNoEnoughGasoline ()
	{
		vipVC.PresentView (true);
	}
}
