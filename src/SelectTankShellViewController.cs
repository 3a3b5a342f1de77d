/*
 * Scroll view of tank shells. The first time it is presented, it builds one item per TankShellType
 * name. It plays the coin and cube view's tween along with its own presentation.
 */
using UnityEngine;



public class SelectTankShellViewController : BaseScrollViewController
{
    public BaseViewController coinCubeView;

    public override void PresentView(bool present)
    {
        if (present)
        {
            gameObject.SetActive(true);

			// Items are built only once; later presentations reuse them.
			if (items == null)
			{
				string[] names = System.Enum.GetNames(typeof(TankShellType));
				int count = names.Length;

				InitItemListWithCount(count);
			}
        }
        
        coinCubeView.PlayTween(present);
        
        base.PresentView(present);
    }
}
