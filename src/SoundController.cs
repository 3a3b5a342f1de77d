/*
 * Keeps a persistent singleton that holds shared UI audio sources. The singleton is created from a
 * resource prefab the first time it is accessed.
 */
using UnityEngine;

public class SoundController : TankWorldBase
{
    private static SoundController instance;

    public static SoundController Singleton {
        get {
            // If no instance exists yet, the prefab is instantiated; its Awake also sets
            // `instance`.
            if (instance == null) {
                GameObject go = TankWorldBase.InstantiateResourceAndSetRoot (ResourcePath.soundController, null);
                instance = go.GetComponent<SoundController> ();
            }

            return instance;
        }
    }

    public AudioSource purchaseSucceed;
    public AudioSource getCoinsSound;
    public AudioSource getCubesSound;
    public AudioSource purchaseObjectSucceed;
    public AudioSource error;

    void Awake ()
    {
        instance = this;

        // Kept across scene loads so the audio sources stay available.
        DontDestroyOnLoad (gameObject);
    }
}
