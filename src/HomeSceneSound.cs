/*
 * Holds the home scene's sound effects for other code to play through the static instance, which
 * the most recent Awake sets.
 */
using UnityEngine;

public class HomeSceneSound : MonoBehaviour
{
    public static HomeSceneSound instance;

    public AudioSource purchaseSucceed;
    public AudioSource getCoinsSound;
    public AudioSource getCubesSound;
    public AudioSource purchaseObjectSucceed;
    public AudioSource error;

    void Awake()
    {
        instance = this;
    }
}
