/*
 * Toggles the announcement panel on click and opens it automatically for each new non-empty
 * announcement, whether it was already fetched at Start or arrives later. The static
 * currentAnnouncement is shared by every instance and keeps its value across scene loads, so a
 * given text opens the panel only once per run.
 */
using UnityEngine;

public class AnnounceButton : MonoBehaviour 
{
    public BaseViewController announceVC;
    public UILabel announcementLabel;

    private static string currentAnnouncement;

    private void Start()
    {
        if (!CommonSwitch.showAnnouncement)
        {
            Destroy(gameObject);
            return;
        }

        if(!string.IsNullOrEmpty(AnnouncementController.announcement) && currentAnnouncement != AnnouncementController.announcement)
        {
            currentAnnouncement = AnnouncementController.announcement;
            ShowAnnouncement(AnnouncementController.announcement);
        }

        // Subscribing after the check means an announcement already fetched is shown here once,
        // and later ones arrive through OnGetAnnouncement.
        AnnouncementController.onGetAnnouncement += OnGetAnnouncement;
    }

    private void OnDestroy()
    {
        AnnouncementController.onGetAnnouncement -= OnGetAnnouncement;
    }

    private void OnClick()
    {
        announceVC.PresentView(!announceVC.Presented);
    }

    public void ShowAnnouncement(string an)
    {
        announceVC.PresentView(true);
        announcementLabel.text = an;
    }

    void OnGetAnnouncement(string an)
    {
        if (currentAnnouncement != an && !string.IsNullOrEmpty(an))
        {
            currentAnnouncement = an;
            ShowAnnouncement(an);
        }
    }
}
