/*
 * Leaves the current scene after a delay, or at once through the static `LoadLevel`. The
 * destination depends on the scene type: a teach scene returns to its gameplay level and a skill
 * showcase returns home to the view chosen by `ShowTankButton`. Any other scene goes to the home
 * scene.
 */
using UnityEngine;

public class LoadPlayLevel : TankWorldBase
{
    public float delay = 2.5f;
    // Use this for initialization
    void Start ()
    {
        // Hides the marker mesh; the object only needs to exist to start the timer.
        GetComponent<MeshRenderer> ().enabled = false;
        Invoke ("InvokeLoadLevel", delay);
    }

    private void InvokeLoadLevel ()
    {
        LoadLevel ();
    }

    public static void LoadLevel ()
    {
        string teachLevel = Application.loadedLevelName;
        if (BaseSceneController.GetSceneType () == SceneType.TeachScene) {
            // Drops everything from "Teach" onward, so a scene named "Level3Teach" loads "Level3".
            // The name must contain "Teach", because an `IndexOf` result of -1 makes `Remove`
            // throw.
            teachLevel = teachLevel.Remove (teachLevel.IndexOf ("Teach"));
            LoadSceneController.LoadScene (teachLevel);
        } else if (BaseSceneController.GetSceneType () == SceneType.ShowSkillScene) {
            // The home controller's state is set before loading so the home scene opens on the
            // view the player came from.
            if (ShowTankButton.activeButtonPos == ShowTankButton.ButtonPos.switchTankView) {
                HomeSceneController.state = HomeSceneController.State.GotoSwitchTankView;
                LoadSceneController.LoadScene (SceneName.home);
            } else {
                HomeSceneController.state = HomeSceneController.State.GotoStageView;
                LoadSceneController.LoadScene (SceneName.home);
            }
        } else {
            LoadSceneController.LoadScene (SceneName.home);
        }
    }
}
