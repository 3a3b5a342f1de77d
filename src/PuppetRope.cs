/*
 * Shows a rope by activating it and playing forward, and hides it by playing back and deactivating
 * it once the animation length has passed.
 */
using UnityEngine;

public class PuppetRope : MonoBehaviour
{
    public AniController puppetRopeAni;

    public void ShowRope(bool show)
    {
        if (show)
        {
            gameObject.SetActive(true);
            puppetRopeAni.PlayForward();
        }
        else
        {
            puppetRopeAni.PlayBack();
            Invoke("DeactiveGameObject", puppetRopeAni.Length);
        }
    }

    void DeactiveGameObject()
    {
        gameObject.SetActive(false);
    }
}
