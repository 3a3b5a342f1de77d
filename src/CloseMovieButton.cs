/*
 * Handles a click on the movie close button by leaving the scene through
 * `LoadPlayLevel.LoadLevel`.
 */
using UnityEngine;

public class CloseMovieButton : MonoBehaviour
{
    private void OnClick ()
    {
        LoadPlayLevel.LoadLevel ();
    }
}
