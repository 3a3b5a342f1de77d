/*
 * Shows one day of a daily bonus grid and grants that day's reward when clicked. InitWithIndex
 * reads whether the day was already claimed and compares the index with
 * DailyBonusController.continuousLogDay to pick one of three states: claimed, locked or claimable.
 * SetBonusButtonActive is the single place that both gates OnClick and tints the sprite. GetBonus
 * records the claim, adds the day's reward, then puts the button in the claimed state.
 */
using UnityEngine;

public class DailyBonusButton : BaseScrollViewStaticItem
{
    [HideInInspector]
    public int currentIndex;
    public UISprite sprite;
    public UISprite lockSpr;
    public UISprite gotMark;
    public UILabel dayLabel;

    /// <summary>
    /// Read by OnClick and written only through SetBonusButtonActive, so clickability and the
    /// sprite tint stay in step.
    /// </summary>
    bool bonusButtonActive = false;

    void OnClick()
    {
        if (bonusButtonActive)
            GetBonus();
    }

    public void InitWithIndex(int i)
    {
        currentIndex = i;
        bool gotThisDay = DataBaseController.GetDailyBonusDayGot(currentIndex);
        if (gotThisDay)
        {
            SetBonusButtonActive(false);
            lockSpr.enabled = false;
            gotMark.enabled = true;
        }
        else
        {
            gotMark.enabled = false;
            // The index is zero-based. With continuousLogDay 2, days 0 to 2 (shown as Day 1 to Day
            // 3) are claimable and day 3 onward is locked.
            if (currentIndex > DailyBonusController.continuousLogDay)
            {
                SetBonusButtonActive(false);
                lockSpr.enabled = true;
            }
            else
            {
                SetBonusButtonActive(true);
                lockSpr.enabled = false;
            }
        }

        // The label is one-based, so index 0 shows "Day 1".
        dayLabel.text = "Day " + (currentIndex + 1);
    }

    public void SetBonusButtonActive(bool a)
    {
        bonusButtonActive = a;
        if (!a)
        {
            // Black marks a day that cannot be clicked, whether it is claimed or locked.
            sprite.color = Color.black;
        }
        else
        {
            sprite.color = Color.white;
        }
    }

    void GetBonus()
    {
        // The day is marked as got before any reward is added.
        DataBaseController.SetDailyBonusDayGot(currentIndex, true);
        // Both counts are read once before the switch, and every case adds to these values.
        int coinCount = DataBaseController.GetCoinCount();
        int cubeCount = DataBaseController.GetCubeCount();
        switch (currentIndex)
        {
            case 0:
                DataBaseController.SetCoinCount(coinCount + 200);
                SoundController.Singleton.getCoinsSound.Play();
                break;
            case 1:
                DataBaseController.SetCoinCount(coinCount + 1000);
                SoundController.Singleton.getCoinsSound.Play();
                break;
            case 2:
                DataBaseController.SetCubeCount(cubeCount + 5);
                SoundController.Singleton.getCoinsSound.Play();
                break;
            case 3:
                DataBaseController.SetCoinCount(coinCount + 500);
                DataBaseController.SetCubeCount(cubeCount + 2);
                SoundController.Singleton.getCoinsSound.Play();
                break;
            case 4:
                DataBaseController.SetCoinCount(coinCount + 800);
                DataBaseController.SetCubeCount(cubeCount + 4);
                SoundController.Singleton.getCoinsSound.Play();
                break;
            case 5:
                DataBaseController.SetCoinCount(coinCount + 1000);
                DataBaseController.SetCubeCount(cubeCount + 6);
                SoundController.Singleton.getCoinsSound.Play();
                break;
            // Day 7 unlocks a shell instead of adding currency and plays no coin sound.
            case 6:
                DataBaseController.SetTankShellUnlocked(TankShellType.BlastTankShell, true, false);
                break;
            // An index above 6 grants nothing, but the day is still marked as got and shown as
            // claimed.
            default:
                break;
        }
        SetBonusButtonActive(false);
        gotMark.enabled = true;
    }





}
