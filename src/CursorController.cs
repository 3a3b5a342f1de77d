/*
 * Draws a texture as a software cursor at a shared static position. The position jumps to the
 * mouse whenever the mouse moves, and is otherwise pushed by the CursorX and CursorY input axes.
 * The object persists across scenes. On start, on each scene load and on each resume it checks the
 * scene type and shows either this drawn cursor or the system cursor. Holding the left button
 * shrinks the drawn texture, and it grows back on release.
 */
using UnityEngine;
using System.Runtime.InteropServices;

public class CursorController : MonoBehaviour {
	public Texture fingerPrint;
	bool show;
	static Vector2 cursorPos;
	public static Vector2 CursorPos {
		get {
			return cursorPos;
		}
	}
	[DllImport("user32.dll", EntryPoint = "SetCursorPos")]
	private static extern int SetCursorPos(int x, int y);

	float scale = 1f;
	float scaleIndex = 1f;

	void Start () {
		DontDestroyOnLoad(gameObject);
		Check();
		mousePos = cursorPos = (Vector2)Input.mousePosition;
		SystemEventController.onLevelWassLoaed += OnLoadedScene;
		SystemEventController.onApplicationResume += OnResume;
	}

	/// <summary>
	/// The events are static, so the handlers are removed here to stop them being called on this
	/// destroyed object.
	/// </summary>
	void OnDestroy() {
		SystemEventController.onLevelWassLoaed -= OnLoadedScene;
		SystemEventController.onApplicationResume -= OnResume;
	}

	void OnGUI() {
		if (!show) {
			return;
		}
		// The size goes from 60% of the texture size when scaleIndex is 0 to 100% when it is 1, so
		// a 100-pixel texture at scale 1 is drawn 60 pixels wide while fully pressed.
		float height = fingerPrint.height * scale * (0.6f + 0.4f * scaleIndex);
		float width = fingerPrint.width * scale * (0.6f + 0.4f * scaleIndex);
		Vector2 cursorPos = CursorPos;
		// GUI coordinates count y from the top of the screen while mouse coordinates count from
		// the bottom, so y is flipped and the rect is centred on the point.
		GUI.DrawTexture(new Rect(cursorPos.x - width / 2f, Screen.height - cursorPos.y - height / 2f, width, height), fingerPrint);
	}

	static Vector2 mousePos;

	void Update() {
		// Only a real mouse move resets the position, so offsets added from the axes stay in place
		// while the mouse is still.
		if ((Vector2)Input.mousePosition != mousePos) {
			mousePos = cursorPos = (Vector2)Input.mousePosition;
		}

		// The axis values are scaled per frame and not by deltaTime, so the axis speed depends on
		// frame rate.
		float x = Input.GetAxis("CursorX") * 2f;
		float y = Input.GetAxis("CursorY") * 2f;
		cursorPos.x += x;
		cursorPos.y += y;

		if (!show) {
			return;
		}
		if (Input.GetMouseButton(0)) {
			// At 8 units per second a full shrink or regrow takes 1/8 second before the clamp
			// stops it.
			scaleIndex -= 8f * Time.deltaTime;
		} else {
			scaleIndex += 8f * Time.deltaTime;
		}
		scaleIndex = Mathf.Clamp01(scaleIndex);
	}

	void OnLoadedScene() {
		Check();
	}

	void OnResume() {
		Check();
	}

	void Check() {
		// In the home, skill-showing and teaching scenes the system cursor is shown and the
		// texture is hidden; every other scene type does the reverse.
		SceneType type = BaseSceneController.GetSceneType();
		if (type == SceneType.HomeScene ||
			type == SceneType.ShowSkillScene ||
			type == SceneType.TeachScene) {
			show = false;
			Cursor.visible = true;
		} else {
			show = true;
			Cursor.visible = false;
		}
	}
}
