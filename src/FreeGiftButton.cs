/*
 * Drives the free gift button from FreeGiftController's cooldown state. It shows either a "get
 * gift" label or a countdown label. OnEnable sets the labels and subscribes to the time-remaining
 * event, which feeds the countdown text. Update polls IsCDing and swaps the labels only when the
 * cached cding flag shows a change. OnClick spends a gift charge and opens both the coin and cube
 * views. The reward itself is added later, when FreeGiftConfirmButton calls GiftButtonClicked with
 * the player's choice.
 */
using UnityEngine;

public class FreeGiftButton : MonoBehaviour
{
    const int bonusCoinCount = 400;
    const int bonusCubeCount = 1;

    public UILabel timelabel;
    public UILabel getGiftLabel;
    public BaseViewController coinView;
    public BaseViewController cubeView;
    public UILabel coinLabel;
    public UILabel cubeLabel;

    /// <summary>
    /// Starts true, so if the gift is ready on the first frame, Update still runs the "ready"
    /// branch once.
    /// </summary>
    bool cding = true;

    void OnEnable()
    {
        if (!FreeGiftController.Instance.IsCDing)
        {
            getGiftLabel.gameObject.SetActive(true);
            timelabel.gameObject.SetActive(false);
        }
        else
        {
            getGiftLabel.gameObject.SetActive(false);
            timelabel.gameObject.SetActive(true);
        }

        // Subscribing here and unsubscribing in OnDisable means only enabled buttons receive
        // countdown updates.
        FreeGiftController.Instance.onUpdateEnergyTimeRemain += OnUpdateEnergyTimeRemain;
    }

    void OnDisable()
    {
        FreeGiftController.Instance.onUpdateEnergyTimeRemain -= OnUpdateEnergyTimeRemain;
    }

    void Update()
    {
        if (!FreeGiftController.Instance.IsCDing && cding)
        {
            cding = false;
            getGiftLabel.gameObject.SetActive(true);
            timelabel.gameObject.SetActive(false);

        }
        else if (FreeGiftController.Instance.IsCDing && (!cding))
        {
            cding = true;
            getGiftLabel.gameObject.SetActive(false);
            timelabel.gameObject.SetActive(true);
        }
    }

    void OnClick()
    {
        // The views open only if a charge was actually consumed.
        if (FreeGiftController.Instance.ConsumeOnce())
        {
            coinView.PresentView(true);
            coinLabel.text = bonusCoinCount.ToString();
            cubeView.PresentView(true);
            cubeLabel.text = bonusCubeCount.ToString();
        }
    }

    void OnUpdateEnergyTimeRemain(float timeRemain)
    {
        timelabel.text = ConvertToStringTime(timeRemain);
    }

    /// <summary>
    /// Grants exactly one reward: either 400 coins with the coin sound, or 1 cube with the cube
    /// sound.
    /// </summary>
    public void GiftButtonClicked(bool isCoinButton)
    {
        if (isCoinButton)
        {
            int coinCount = DataBaseController.GetCoinCount();
            DataBaseController.SetCoinCount(coinCount + bonusCoinCount);
            SoundController.Singleton.getCoinsSound.Play();
        }
        else
        {
            int cubeCount = DataBaseController.GetCubeCount();
            DataBaseController.SetCubeCount(cubeCount + bonusCubeCount);
            SoundController.Singleton.getCubesSound.Play();
        }
    }

    /// <summary>
    /// Example: 3725.9 is truncated to 3725 seconds, giving h=1, m=2, s=5, so the result is
    /// "1:02:05". Hours are not zero-padded.
    /// </summary>
    string ConvertToStringTime(float t)
    {
        int intseconds = (int)t;
        int h = intseconds / 3600;
        int m = (intseconds % 3600) / 60;
        int s = (intseconds % 3600) % 60;

        string ms = m < 10 ? "0" + m : m.ToString();
        string ss = s < 10 ? "0" + s : s.ToString();
        return h + ":" + ms + ":" + ss;
    }
}
