/*
 * Button that hides itself in Awake; a click asks ShareController for mail sharing.
 */
using UnityEngine;

public class FeedbackButton : MonoBehaviour
{
    void Awake()
    {
        this.gameObject.SetActive(false);
    }

    void OnClick()
    {
        ShareController.Instance.ShareToMail();
    }
}
