/*
 * Shows the introduction text for one shell at a time, plus a purchase button while that shell is
 * locked. IntroduceTankShell updates the text and button only on the first call or when the shell
 * changes. It hands the shell and its price to the purchase button. An unlock event for the
 * introduced shell hides the button.
 */
using UnityEngine;


public class TankShellIntroduceController : TankWorldBase
{
    public UILocalize introduceLcl;
    public PurchaseTankShellButton purchaseTankShellButton;

    TankShellType currentIntroduceTankShell;
	bool inited;

    void Awake()
    {
        // Runs with the field's default value; the inited flag forces this first call through.
        IntroduceTankShell(currentIntroduceTankShell);
    }

    void OnEnable()
    {
        // Checks again on enable, because unlock events are only heard while enabled.
        if (DataBaseController.IfTankShellUnlocked(currentIntroduceTankShell))
        {
            HidePurchaseButton();
        }
        
        DataBaseController.onTankShellUnlocked += OnTankShellUnlocked;
    }
    
    void OnDisable()
    {
        DataBaseController.onTankShellUnlocked -= OnTankShellUnlocked;
    }

    public void IntroduceTankShell(TankShellType tankShellType)
    {
        if ((currentIntroduceTankShell != tankShellType)
		||	!inited)
        {
			inited = true;
            introduceLcl.Key = tankShellType + "Introduce";
            introduceLcl.GetComponent<TypewriterEffect>().ResetToBeginningAndPlay();
            
            if (!DataBaseController.IfTankShellUnlocked(tankShellType))
            {
                Currency currency = DataController.SharedDataController.GetTankShellData(tankShellType).price;
                purchaseTankShellButton.PresentView(true);
                purchaseTankShellButton.SetPrice(currency);
                // This is the shell the button unlocks after a successful purchase.
                purchaseTankShellButton.tankShellType = tankShellType;
            }
            else
            {
                purchaseTankShellButton.PresentView(false);
            }

            currentIntroduceTankShell = tankShellType;
        }
    }
    
    void OnTankShellUnlocked(TankShellType tankShellType)
    {
        if (tankShellType == currentIntroduceTankShell)
        {
            HidePurchaseButton();
        }
    }
    
    void HidePurchaseButton()
    {
        purchaseTankShellButton.PresentView(false);
    }
}
