/*
 * Orbits the camera around target while one finger or the left mouse button drags, keeping the
 * current distance and clamping pitch between yMinLimit and yMaxLimit. LateUpdate uses touch on
 * Android and iOS and the mouse elsewhere. Both paths first raycast from uiCamera at the press
 * point; a hit on that camera's culling layers sets canOrbit false for the whole drag. On each
 * drag frame the code reads yaw and pitch back from the transform, adds the axis deltas, and
 * rebuilds both rotation and position.
 */
using UnityEngine;


/// <summary>
/// 可以通过鼠标拖动或者手指滑动控制相机的环绕运动
/// </summary>
public class MouseTouchOrbit : MonoBehaviour {
	public Transform target;

	public float xSpeed = 250.0f;
	public float ySpeed = 120.0f;

	public float yMinLimit = -20f;
	public float yMaxLimit = 80f;
	public Camera uiCamera;

	/// <summary>
	/// fingerId of the touch that started the current drag, where -1 means none; frames from any
	/// other finger do not rotate the camera.
	/// </summary>
	private int fingerID = -1;
	private float x = 0.0f;
	private float y = 0.0f;

	/// <summary>
	/// Decided once per press and kept until the next press, so a drag that began on UI never
	/// orbits, even after it leaves the UI.
	/// </summary>
	private bool canOrbit;

	void Start () {
		Vector3 angles = transform.eulerAngles;
		x = angles.y;
		y = angles.x;
		
		// Make the rigid body not change rotation
		if (GetComponent<Rigidbody>())
			GetComponent<Rigidbody>().freezeRotation = true;
	}

	void LateUpdate () {
		if((Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)) 
			TouchOrbitCamera();
		else 
			MouseOrbitCamera();

	}

	void TouchOrbitCamera(){
		if (target) {
			if(Input.touchCount == 1)
			{
			      Touch touch = Input.touches[0];
				  Vector3 firstPoint = new Vector3(touch.position.x, touch.position.y);

				if (touch.phase == TouchPhase.Began) {
					if(uiCamera != null){
						Ray ray = uiCamera.ScreenPointToRay(firstPoint);
						LayerMask mask = uiCamera.cullingMask;
						if(Physics.Raycast(ray, Mathf.Infinity, mask)){
							canOrbit = false;
						}else{
							canOrbit = true;
						}
					}
					else{
						canOrbit = true;
					}
				}
				
				if(canOrbit){
					// The Began frame only records the finger, and rotation starts on the next
					// frame, so first contact never jumps the camera.
					if (touch.phase != TouchPhase.Began && touch.phase != TouchPhase.Canceled && touch.fingerId == fingerID) {
						x = transform.rotation.eulerAngles.y;
						y = transform.rotation.eulerAngles.x;
							
						x += Input.GetAxis("Mouse X") * xSpeed * 0.02f;
						y -= Input.GetAxis("Mouse Y") * ySpeed * 0.02f;
						
						// eulerAngles.x comes back in 0..360, so a camera tilted up by 10 degrees
						// reads 350. Subtracting 360 gives -10, which the -20..80 clamp keeps,
						// instead of snapping the value to 80.
						if (y > 270f){
							y = y - 360;
						}

							y = ClampAngle(y, yMinLimit, yMaxLimit);

						Quaternion rotation = Quaternion.Euler(y, x, 0);
						// Distance is measured each frame rather than stored, so a distance
						// changed elsewhere, for example by a zoom script, is kept while orbiting.
						float distance =  Vector3.Distance(transform.position,target.position);
						Vector3 position = rotation * new Vector3(0.0f, 0.0f, -distance) + target.position;
						
						transform.rotation = rotation;
						transform.position = position;
					}
					else if (touch.phase == TouchPhase.Began) {
						fingerID = touch.fingerId;
					}
					else if (touch.phase == TouchPhase.Canceled) {
						fingerID = -1;
					}
				}
				}
				
				else{
					// Any touch count other than one ends the drag; canOrbit is left unchanged and
					// is decided again on the next Began.
					fingerID = -1;
				
				}
			}
		
	
		}

	//鼠标控制的写法
	void MouseOrbitCamera(){
		if (target && Input.GetMouseButton(0)) {
			Vector3 firstPoint = Input.mousePosition;

			//第一次点击的时候要判断
			if(Input.GetMouseButtonDown(0)){
				
				if(uiCamera != null){
					Ray ray = uiCamera.ScreenPointToRay(firstPoint);
					LayerMask mask = uiCamera.cullingMask;
					if(Physics.Raycast(ray, Mathf.Infinity, mask)){
						canOrbit = false;
					}else{
						canOrbit = true;
					}
				}
				else{
					canOrbit = true;
				}
			}

			if(canOrbit){

			//当鼠标一直处于按下状态,并且不刚开始按下或者抬起
			if(Input.GetMouseButton(0) && !Input.GetMouseButtonDown(0) && !Input.GetMouseButtonUp(0)) {
				x = transform.rotation.eulerAngles.y;
				y = transform.rotation.eulerAngles.x;
				
				x += Input.GetAxis("Mouse X") * xSpeed * 0.02f;
				y -= Input.GetAxis("Mouse Y") * ySpeed * 0.02f;
				
				if (y > 270f){
					y = y - 360;
				}
						y = ClampAngle(y, yMinLimit, yMaxLimit);

				Quaternion rotation = Quaternion.Euler(y, x, 0);
				float distance =  Vector3.Distance(transform.position,target.position);
				Vector3 position = rotation * new Vector3(0.0f, 0.0f, -distance) + target.position;
				
				transform.rotation = rotation;
				transform.position = position;
			}
			}
		}
	}

	/// <summary>
	/// Folds one turn into range before clamping, so -380 becomes -20. Only a single 360 is
	/// removed, which leaves the final clamp to settle anything further out.
	/// </summary>
	static float ClampAngle (float angle, float min, float max) {
		if (angle < -360F)
			angle += 360F;
		if (angle > 360F)
			angle -= 360F;
		return Mathf.Clamp (angle, min, max);
	}
}
