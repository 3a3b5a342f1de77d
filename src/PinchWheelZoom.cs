/*
 * Moves the camera along its own view direction toward or away from target, holding the distance
 * within minDis..maxDis without changing rotation. On Android and iOS, a two-finger pinch scales
 * the distance captured when the pinch began by the ratio of the starting finger spread to the
 * current one. Elsewhere, each scroll-wheel step scales the current distance.
 */
using UnityEngine;

/// <summary>
/// 移动平台控制摄像机脚本
/// 利用双指滑动实现摄像机的拉近和放远功能
/// </summary>
public class PinchWheelZoom : MonoBehaviour {
	public Transform target;



	/// <summary>
	/// 最大距离和最小距离
	/// </summary>
	public float minDis = 2f;
	public float maxDis = 15f;

	public float sensitive = 1f;

	public Camera uiCamera;


	private bool startZoom;
	private float originTouchDis;
	private float originDis;





	void LateUpdate () {
		if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
			ControlPinchZoom();
		else
			ControlWheelZoom();
	}

	/// <summary>
	/// 移动平台的写法
	/// </summary>
	void ControlPinchZoom(){
		//当有两个手指在屏幕上的时候
		if(Input.touchCount == 2){
			Touch touch1 = Input.GetTouch(0);
			Touch touch2 = Input.GetTouch(1);

			//如果不是第一帧的时候
			if(!startZoom){
				//判断是否开始进行拉伸操作
				if(touch1.phase == TouchPhase.Began || touch2.phase == TouchPhase.Began){

					// A pinch is refused only when both fingers land on something uiCamera's
					// layers hit; one finger on the scene is enough to start.
					if(BelrevioTool.IfCameraHitObject(uiCamera,touch1.position) && BelrevioTool.IfCameraHitObject(uiCamera,touch2.position))
						return;

					startZoom = true;
					//两指间距离
					originTouchDis =Vector2.Distance(touch1.position,touch2.position);
					//两物体之间的距离
					originDis = Vector3.Distance(transform.position,target.position);
				}
			}
			//是不是第一帧
			else{
				//判断是否动了,不是起之前的操作,而是新的操作(上文起之前的操作)
				if(touch1.phase == TouchPhase.Moved || touch2.phase == TouchPhase.Moved){
					
					//两指间距离
					float disTemp = Vector2.Distance(touch1.position,touch2.position);
					
					//得到物体之间的距离
					float tempDistance = originDis * originTouchDis/disTemp;
					//位置和方向
					Vector3 tempPosition =  transform.rotation * new Vector3(0.0f, 0.0f, -Mathf.Clamp(tempDistance,minDis,maxDis)) + target.position;

					// The new distance is originDis times originTouchDis over the current spread.
					// Starting at 10 with fingers 200 pixels apart, spreading them to 400 gives 5;
					// the result is then clamped to 2..15.
					transform.position = tempPosition;
					
				}
			}
		}
		//当不是两个手指的时候
		else{
			// Lifting a finger or adding a third ends the pinch, so the next two-finger Began
			// captures fresh baselines.
			startZoom = false;
		}
	}

	/// <summary>
	/// 鼠标控制的写法
	/// </summary>
	void ControlWheelZoom(){
		//根据鼠标滚动的值进行判断
		float wheelValue = Input.GetAxis("Mouse ScrollWheel");
		if(wheelValue != 0){
			float distance = Vector3.Distance(transform.position,target.position);
			// A scroll of 0.1 turns a distance of 10 into 9, moving closer, while a negative
			// scroll moves the camera away.
			distance *= (1-wheelValue);
			float resultDis = Mathf.Clamp(distance, minDis, maxDis);
			Vector3 position = transform.rotation * new Vector3(0.0f, 0.0f, -resultDis) + target.position;

			transform.position = position;
		}
	}
}
