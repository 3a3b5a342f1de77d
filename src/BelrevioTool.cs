/*
 * Static raycast helpers that report whether a screen point lies over any collider on a camera's
 * culling layers, used to keep taps on UI from reaching the scene. A null camera, or the lack of a
 * camera tagged UICamera, counts as no hit.
 */
using UnityEngine;

public class BelrevioTool : MonoBehaviour {

	/// <summary>
	/// 判断摄像机射出去的射线上有没有碰撞体
	/// </summary>
	/// <returns><c>true</c>, if camera hit object was Ifed, <c>false</c> otherwise.</returns>
	/// <param name="camera">Camera.</param>
	/// <param name="screenPos">Screen position.</param>
	public static bool IfCameraHitObject(Camera camera,Vector2 screenPos){
		if(camera == null)
			return false;
		Ray ray = camera.ScreenPointToRay(screenPos);
		LayerMask mask = camera.cullingMask;
		return Physics.Raycast(ray,Mathf.Infinity,mask);
	}

	/// <summary>
	/// 判断指定的屏幕坐标点是否点击到了层级为UI上的对象
	/// </summary>
	/// <returns><c>true</c> if this instance is hit UI the specified screenPos; otherwise, <c>false</c>.</returns>
	/// <param name="screenPos">Screen position.</param>
	public static bool IfHitUI(Vector2 screenPos){
		// The UI camera is looked up by tag on every call; if several objects carry the tag, only
		// the one returned here is tested.
		GameObject uiCameraObject = GameObject.FindGameObjectWithTag("UICamera");
		if(uiCameraObject != null && uiCameraObject.GetComponent<Camera>() != null)
		{
			Ray uiray = uiCameraObject.GetComponent<Camera>().ScreenPointToRay(screenPos);
			LayerMask uimask = uiCameraObject.GetComponent<Camera>().cullingMask;

			return Physics.Raycast(uiray , Mathf.Infinity, uimask);
		}
		return false;
	}
}
