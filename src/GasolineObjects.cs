/*
 * Shows the energy count as a row of dots: full dots in green, the next dot filling as energy
 * recharges, the rest hidden, and a flicker when the count is empty. While enabled it mirrors
 * TankGasolineController through its two events.
 */
using UnityEngine;

public class GasolineObjects : MonoBehaviour {

    public UISprite[] gasolineDots;
    private int currentCDIndex = 0;                           //Current Dot Index

    [SerializeField]
    private SpriteFlicker spriteFlicker;
	private void OnEnable()
    {
        // VIP players get no energy display; Destroy takes effect later, so the rest of this
        // method still runs and OnDisable removes the handlers.
        if(TankWorldBase.IsVIP)
        {
            Destroy(gameObject);
        }


        int gasolineCount = TankGasolineController.Instance.CurrentEnergyCount;

        SetGasolineCount(gasolineCount);

        TankGasolineController.Instance.onEnergyCountChanged += OnEnergyCountChanged;

        TankGasolineController.Instance.onUpdateEnergyPercent += OnUpdateEnergyPercent;
    }

    private void OnDisable()
    {
        TankGasolineController.Instance.onEnergyCountChanged -= OnEnergyCountChanged;

        TankGasolineController.Instance.onUpdateEnergyPercent -= OnUpdateEnergyPercent;
    }

    private void SetGasolineCount(int c)
    {
        if (c == 0)
        {
            //flicker
            spriteFlicker.StartFlicker();
        }
        else
        {
            spriteFlicker.StopFlicker();
        }

        // The recharging dot is the one right after the full ones.
        currentCDIndex = c;

        for(int i = 0; i < gasolineDots.Length; ++i)
        {
            // Example with five dots and c of 2: dots 0 and 1 are full and green, dot 2 is shown
            // with its fill left for percent updates, and dots 3 and 4 are hidden and emptied.
            if(i <= c)
            {
                gasolineDots[i].gameObject.SetActive(true);

                if (i < c)
                {
                    gasolineDots[i].color = Color.green;
                    gasolineDots[i].fillAmount = 1;
                }
            }
            else
            {
                gasolineDots[i].gameObject.SetActive(false);
                gasolineDots[i].fillAmount = 0;
            }
        }

    }

    void OnEnergyCountChanged(int c)
    {
        SetGasolineCount(c);
    }


    private void OnUpdateEnergyPercent(float percent)
    {
        // There is no dot to fill when currentCDIndex is past the last dot.
        if (currentCDIndex < gasolineDots.Length)
        {
            gasolineDots[currentCDIndex].fillAmount = percent;
            gasolineDots[currentCDIndex].color = Color.Lerp(Color.gray, Color.white, percent);
        }
    }

}
