using UnityEngine;
using System;

public class IAPController : TankWorldBase
{
    static IAPController instance;

    public delegate void OnPurchaseSucceed(ProductID pid);

    public delegate void OnPurchaseFailed(ProductID pid);

    public delegate void OnPayResume();

    public static event OnPurchaseSucceed onPurchaseSucceed;

    public static event OnPurchaseFailed onPurchaseFailed;

    public static event OnPayResume onPayResume;

    public static IAPController Instance
    {
        get
        {
            if (instance == null)
            {
                GameObject obj = InstantiateResourceAndSetRoot(ResourcePath.iAPController);
                instance = obj.GetComponent<IAPController>();
            }
            return instance;
        }
    }

    void Awake()
    {
        instance = this;
        DontDestroyOnLoad(gameObject);

        InitProducts();
    }

    bool hasGotProducts = false;
    void InitProductsInIOS()
    {
        InitProducts();
    }

    void OnGetProducts(string ps)
    {
        hasGotProducts = true;
        print("Has Got products :\n" + ps);
        string[] priceInTheList = ps.Split(';');
        System.Collections.Generic.Dictionary<string, string> priceInTheListDic = new System.Collections.Generic.Dictionary<string, string>();
        foreach (var priceInThis2 in priceInTheList)
        {
            string[] itemm = priceInThis2.Split(',');
            if (itemm.Length == 2)
            {
                if (!priceInTheListDic.ContainsKey(itemm[0]))
                {
                    priceInTheListDic.Add(itemm[0], itemm[1]);
                }
            }
        }

        string currencyInThis = string.Empty;
        if (priceInTheListDic.ContainsKey("Currency"))
        {
            currencyInThis = priceInTheListDic["Currency"];
        }

        string currency = DataBaseController.GetCurrency();
        print(currency);

        priceInTheListDic.Remove("Currency");

        foreach (var item in priceInTheListDic)
        {
            DataBaseController.SetIAPPrice(item.Key, item.Value, false);
        }
        if (!string.IsNullOrEmpty(currencyInThis))
        {
            DataBaseController.SetCurrency(currencyInThis, false);
        }
    }

    #region Purchase

    public void PurchaseByProductID(ProductID pid)
    {
        if (!hasGotProducts)
        {
            InitProductsInIOS();
            AlertView.CommonShowAlertView(AlertView.AlertViewKey.Alt_CekNetTryAgain, true);
            return;
        }

        AlertView.CommonShowAlertView(AlertView.AlertViewKey.Alt_Purchasing, false);
        PurchaseByPIDIndex((int)pid);
    }

    public void RestorePurchase()
    {
        Restore();
        AlertView.CommonShowAlertView(AlertView.AlertViewKey.Alt_Restoring, false);
    }

    void OnPurchasing(string ms)
    {
        print("purchasing!");
    }

    void OnDeferred(string ms)
    {
        print("Deferred");
    }

    void OnPurchased(string pid)
    {
        print("OnPurchased:" + pid);


        AlertView.CommonShowAlertView(AlertView.AlertViewKey.Alt_PuchsSucceed, true);
        ProductID pidEnum = GetProductIDByIDString(pid);
        OnSucceedPurchased(pidEnum);
        if (onPurchaseSucceed != null)
            onPurchaseSucceed(pidEnum);
    }

    void OnFailed(string pid)
    {
        print("Purchase failed:" + pid);
        AlertView.CommonShowAlertView(AlertView.AlertViewKey.Alt_PuchsFailed, true);

        ProductID pidEnum = GetProductIDByIDString(pid);
                if (onPurchaseFailed != null)
                    onPurchaseFailed(pidEnum);
    }

    void OnMessagePayResume()
    {
        AlertView.CommonHideAlertView();
        if (onPayResume != null)
            onPayResume();
    }

    void OnRestored(string pid)
    {
        print("OnRestored:" + pid);

        ProductID pidIndex = GetProductIDByIDString(pid);
        if (pidIndex == ProductID.space_tank || pidIndex == ProductID.vampire_tank_shell || pidIndex == ProductID.vip)
        {
            OnSucceedPurchased(pidIndex);
        }

        AlertView.CommonShowAlertView(AlertView.AlertViewKey.Alt_AlreadyPuchased, true);
    }

    void OnRestoreFailed(string e)
    {
        print("OnRestoreFailed");
        SoundController.Singleton.error.Play();
        AlertView.CommonShowAlertView(AlertView.AlertViewKey.Alt_RestoreFailed, true);
    }

    void OnSucceedPurchased(ProductID pidIndex)
    {
        if ((int)pidIndex < (int)ProductID.cube_level1)
        {
            SoundController.Singleton.getCoinsSound.Play();
        }
        else if ((int)pidIndex < (int)ProductID.vip)
        {
            SoundController.Singleton.getCubesSound.Play();
        }
        else
        {
            SoundController.Singleton.purchaseObjectSucceed.Play();
        }
        OnPurchaseCallBack(pidIndex);
        AnalyticsController.BuyAnalytics(pidIndex);
    }

    void OnPurchaseCallBack(ProductID pidIndex)
    {
        switch (pidIndex)
        {
            case ProductID.coin_level1:
                int beforeCoin = DataBaseController.GetCoinCount();
                DataBaseController.SetCoinCount(beforeCoin + IAPValues.GetQuantity(ProductID.coin_level1), false);

                break;
            case ProductID.coin_level2:
                int beforeCoin2 = DataBaseController.GetCoinCount();
                DataBaseController.SetCoinCount(beforeCoin2 + IAPValues.GetQuantity(ProductID.coin_level2), false);

                break;
            case ProductID.coin_level3:
                int beforeCoin3 = DataBaseController.GetCoinCount();
                DataBaseController.SetCoinCount(beforeCoin3 + IAPValues.GetQuantity(ProductID.coin_level3), false);

                break;
            case ProductID.coin_level4:
                int beforeCoin4 = DataBaseController.GetCoinCount();
                DataBaseController.SetCoinCount(beforeCoin4 + IAPValues.GetQuantity(ProductID.coin_level4), false);

                break;
            case ProductID.cube_level1:
                int beforeCube = DataBaseController.GetCubeCount();
                DataBaseController.SetCubeCount(beforeCube + IAPValues.GetQuantity(ProductID.cube_level1), false);

                break;
            case ProductID.cube_level2:
                int beforeCube2 = DataBaseController.GetCubeCount();
                DataBaseController.SetCubeCount(beforeCube2 + IAPValues.GetQuantity(ProductID.cube_level2), false);

                break;
            case ProductID.cube_level3:
                int beforeCube3 = DataBaseController.GetCubeCount();
                DataBaseController.SetCubeCount(beforeCube3 + IAPValues.GetQuantity(ProductID.cube_level3), false);

                break;
            case ProductID.cube_level4:
                int beforeCube4 = DataBaseController.GetCubeCount();
                DataBaseController.SetCubeCount(beforeCube4 + IAPValues.GetQuantity(ProductID.cube_level4), false);

                break;
            case ProductID.vip:
                DataBaseController.SetIfIsVIP(true);
                int stageCount = DataBaseController.GetStageCount();
                for (int i = 0; i < stageCount - 1; i++)
                {
                    int levelCount = DataBaseController.GetStageLevelCount(i);
                    if (DataBaseController.IfStageLevelPassed(i, levelCount - 1))
                    {
                        DataBaseController.SetTankUnlocked((TankType)(i + 1), true, false);
                    }
                }
                break;
            case ProductID.vampire_tank_shell:
                DataBaseController.SetTankShellUnlocked(TankShellType.VampireTankShell, true);
                break;
            case ProductID.space_tank:
                DataBaseController.SetTankUnlocked(TankType.SpaceTank, true);
                break;
            case ProductID.package1:
                int b1 = DataBaseController.GetCoinCount();
                DataBaseController.SetCoinCount(b1 + 1000, false);

                int c1 = DataBaseController.GetCubeCount();
                DataBaseController.SetCubeCount(c1 + 2, false);

                DataBaseController.SetNewComerPackGot(true);

                break;
            case ProductID.package2:
                int b2 = DataBaseController.GetCoinCount();
                DataBaseController.SetCoinCount(b2 + 8000, false);

                int c2 = DataBaseController.GetCubeCount();
                DataBaseController.SetCubeCount(c2 + 15, false);

                break;
            case ProductID.package3:
                int b3 = DataBaseController.GetCoinCount();
                DataBaseController.SetCoinCount(b3 + 65000, false);

                int c3 = DataBaseController.GetCubeCount();
                DataBaseController.SetCubeCount(c3 + 35, false);

                break;
            case ProductID.reviveOnce:
                DataBaseController.SetCanReviveOnce(true);
                break;
            default:
                break;
        }
    }

    #endregion

    #region Call jar funcs

    void InitProducts()
    {
        #if UNITY_ANDROID && !UNITY_EDITOR
        AndroidJavaClass cls_Unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject obj_Activity = cls_Unity.GetStatic<AndroidJavaObject>("currentActivity");
        obj_Activity.Call("InitProducts");  
        #endif
    }

    void PurchaseByPIDIndex(int i)
    {
        LogController.LogInfo("try to start pay");
        #if UNITY_ANDROID && !UNITY_EDITOR
        try
        {
            AndroidJavaClass cls_Unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject obj_Activity = cls_Unity.GetStatic<AndroidJavaObject>("currentActivity");
            obj_Activity.Call("PurchaseByPIDIndex", i);
        }
        catch (System.Exception e)
        {
            LogController.LogInfo(e.Message);
        }
        #endif
    }

    void Restore()
    {
        #if UNITY_ANDROID && !UNITY_EDITOR
        AndroidJavaClass cls_Unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject obj_Activity = cls_Unity.GetStatic<AndroidJavaObject>("currentActivity");
        obj_Activity.Call("Restore");      
        #endif
    }

    #endregion

    #region helper

    ProductID GetProductIDByIDString(string idString)
    {
        var types = System.Enum.GetValues(typeof(ProductID));
        foreach (ProductID item in types)
        {
            if (item.ToString().ToLower() == idString.ToLower())
            {
                return item;
            }
        }
        print("Error! can't find target product_ID");
        return ProductID.coin_level1;
    }

    #endregion
}
