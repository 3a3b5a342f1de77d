/*
 * Runs the revive offer after the player's tank dies. PlayerTankDead shows this view and pauses
 * the game, and the player's choice arrives through OnButtonChoose. Depending on the
 * reviveWithMoney switch, a revive costs one cube, or uses a free chance or a purchase; refusing
 * ends the game as a loss. A successful revive resumes the game, returns to the game view and
 * spawns a new tank 0.6 s later. While a paid revive is possible, it listens to the revive-chance
 * and payment events, which update the label and the button.
 */
using UnityEngine;

public class ReviveViewController : BaseViewController, ISelectButtonReceiver {
	public static ReviveViewController instance;
	public BaseViewControlCenter vcCenter;
	public GameSceneViewController gameSceneVC;
	public PurchaseCubeViewController purchaseCubeVC;
	public UILocalize labelLocalize;
	public GameObject purchaseButton;
	public GameObject[] disableObjects;

	public static bool ReviveWithMoney {
		get {
			return CommonSwitch.reviveWithMoney;
		}
	}

	void Start () {
		instance = this;
		// In money mode, the listed objects are switched off once at start.
		if (ReviveWithMoney) {
			foreach (var o in disableObjects) {
				o.SetActive (false);
			}
		}
	}

	void OnDestroy() {
		DataBaseController.onGotAReviveChance -= OnGetAChangeToRevive;
		IAPController.onPayResume -= OnPayResume;
		IAPController.onPurchaseFailed -= OnPurchaseFailed;
	}

	public override void PresentView (bool present)
	{
		base.PresentView (present);
		if (present) {
			purchaseButton.SetActive (true);
			// The purchase listeners are attached only when no free revive is left; they are
			// detached in OnDestroy.
			if (!DataBaseController.GetCanReviveOnce ()) {
				labelLocalize.Key = "Revive2Yuan";
				DataBaseController.onGotAReviveChance += OnGetAChangeToRevive;
				IAPController.onPayResume += OnPayResume;
				IAPController.onPurchaseFailed += OnPurchaseFailed;
			} else {
				labelLocalize.Key = "ReviveFreely";
			}
		}
	}

	public void PlayerTankDead () {
		vcCenter.ShowTargetView (this);

		GameSceneController.Pause ();
	}

	public void OnButtonChoose (int i) {
		// Index 1 accepts the revive; any other index refuses it and ends the game as a loss.
		if (i == 1) {
			if (!ReviveWithMoney) {
				int cubeCount = DataBaseController.GetCubeCount ();
				// Cube mode: with 3 cubes, one is spent and 2 remain; with none, the purchase cube
				// view opens instead.
				if (cubeCount >= 1) {
					DataBaseController.SetCubeCount (cubeCount - 1, false);
					Revive ();
				} else {
					vcCenter.ShowTargetView (purchaseCubeVC);
				}
			} else {
				bool hasFreeRevive = DataBaseController.GetCanReviveOnce ();
				if (hasFreeRevive) {
					Revive ();
					// The free chance is cleared after the revive has started.
					DataBaseController.SetCanReviveOnce (false);
				} else {
					IAPController.Instance.PurchaseByProductID (ProductID.reviveOnce);
				}
			}
		} else {
			GameSceneController.GameOver (false);
		}
	}

	void Revive ()
	{
		GameSceneController.Resume ();

		vcCenter.ShowTargetView (gameSceneVC);

		// Invoke calls CreateANewTank by name after 0.6 s, so the method name must stay as it is.
		Invoke ("CreateANewTank", 0.6f);
	}
	
	void CreateANewTank()
	{
		ReviveController.CreateANewTank ();
	}

	void OnGetAChangeToRevive()
	{
		// Ignored while the view is not showing. Otherwise, the chance is spent at once, any alert
		// is hidden and the tank revives.
		if (!Presented) {
			return;
		}
		DataBaseController.SetCanReviveOnce (false);
		AlertView.CommonHideAlertView ();
		Revive ();
	}

	void OnPayResume()
	{
		// The button stays hidden until a reviveOnce purchase failure shows it again.
		labelLocalize.Key = "ReviveWaitCancel";
		purchaseButton.gameObject.SetActive (false);
	}

	void OnPurchaseFailed(ProductID pid)
	{
		// Failures for other products leave the view unchanged.
		if (pid == ProductID.reviveOnce) {
			labelLocalize.Key = "ReviveFreely";
			purchaseButton.gameObject.SetActive (true);
		}
	}
}
