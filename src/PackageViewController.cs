/*
 * When shown with four or fewer grid children, turns off scrolling and repositions the grid; with
 * five or more, the scroll view keeps its setting.
 */
using UnityEngine;

public class PackageViewController : BaseViewController
{
    public UIScrollView scrollView;
    public UIGrid grid;

    public override void PresentView(bool present)
    {
        base.PresentView(present);
        if (present && grid.transform.childCount <= 4)
        {
            scrollView.enabled = false;
            grid.Reposition();
        }
    }
}
