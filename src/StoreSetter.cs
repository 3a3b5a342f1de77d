/*
 * Adjusts the store layout once in Awake according to CommonSwitch.showGiftPackage. With packages
 * hidden, it hides the gift button, widens the store sprite, recenters the label, and removes the
 * gift bags, the scroll centering components and the property setter. With packages shown, it
 * removes the objects in androidMarketDisableButtons instead. VIP players also lose the VIP
 * flicker effect.
 */
using UnityEngine;

public class StoreSetter : MonoBehaviour {

    [SerializeField]
    UISprite storeSprite;
    [SerializeField]
    Transform labelTrans;
    [SerializeField]
    GameObject giftBagButton;
    [SerializeField]
    GameObject[] giftBags;
    [SerializeField]
    ScrollViewPropertySetter scrollViewPropertySetter;
    [SerializeField]
    GameObject[] androidMarketDisableButtons;
    [SerializeField]
    SpriteFlicker vipSpriteFliker;

    #region unity
    void Awake()
    {
        if (!CommonSwitch.showGiftPackage)
        {
            //remove gift relative
            giftBagButton.SetActive(false);
            // A width of 720 with the label at x 360 puts the label at half the sprite's width.
            storeSprite.width = 720;
            labelTrans.localPosition = new Vector3(360f,0f,0f);
            foreach (var item in giftBags)
            {
                // Immediate destruction means the child searches below no longer find components
                // that belonged to the removed gift bags.
                DestroyImmediate(item);
            }
            UICenterOnClick[] centerOnClicks = scrollViewPropertySetter.GetComponentsInChildren<UICenterOnClick>();
            foreach (var item in centerOnClicks)
            {
                DestroyImmediate(item);
            }
            UICenterOnChild centerOnChild = scrollViewPropertySetter.GetComponentInChildren<UICenterOnChild>();
            DestroyImmediate(centerOnChild);
            // Only the ScrollViewPropertySetter component is destroyed, not its GameObject.
            DestroyImmediate(scrollViewPropertySetter);

        }
        else
        {
            foreach (var item in androidMarketDisableButtons)
            {
                // Destroy is deferred to the end of the frame, unlike the immediate removals
                // above.
                Destroy(item);
            }
        }

        if (TankWorldBase.IsVIP)
        {
            // Removes only the flicker component, leaving the sprite in place.
            Destroy(vipSpriteFliker);
        }
    }
    #endregion
}
