/*
 * Removes the object once its AudioSource clip has had time to play through, timed from Start.
 */
using UnityEngine;

public class DestroySoundAfterFinish : MonoBehaviour
{
    void Start()
    {
        Destroy(gameObject, GetComponent<AudioSource>().clip.length);
    }
}
