/*
 * Drives an on-screen joystick through EasyTouch events. A touch that starts on this object claims
 * its finger, and dragging moves radiaJoyTouch within radius of the center and broadcasts the
 * direction through OnJoyStickMove. Releasing that finger recenters the knob. While dragging,
 * crossing the middle of the screen makes the joystick glide to leftPos or rightPos over 0.5
 * through gotoPositin.
 */
using UnityEngine;

/// <summary>
/// 摇杆
/// </summary>
public class BelrevioJoyStick : TankWorldBase {
	//用来返回摇杆的状态
	public delegate void JoyStickMoveHandler(Vector2 move);
	public static event JoyStickMoveHandler OnJoyStickMove;
	/// <summary>
	/// 设置摇杆的最远距离
	/// </summary>
	public int radius = 180;

	public  Transform radiaJoyTouch;

	[SerializeField]
	private Transform leftPos;

	[SerializeField]
	private Transform rightPos;

	[SerializeField]
	GoToPosition gotoPositin;
	/// <summary>
	/// 是否在右侧
	/// </summary>
	bool atRight = false;

	/// <summary>
	/// 当前控制摇杆的手指索引
	/// </summary>
	private int fingerIndex = -1;



	void OnEnable(){
		EasyTouch.On_TouchStart += On_TouchStart;
		EasyTouch.On_TouchDown += On_TouchDown;
		EasyTouch.On_TouchUp += On_TouchUp;
	}
	
	void OnDisable(){
		EasyTouch.On_TouchStart -= On_TouchStart;
		EasyTouch.On_TouchDown -= On_TouchDown;
		EasyTouch.On_TouchUp -= On_TouchUp;
	}

	/// <summary>
	/// 开始点击
	/// </summary>
	/// <param name="gesture">Gesture.</param>
	void On_TouchStart(Gesture gesture){
		// Only the finger that began on the joystick controls it; fingerIndex stays -1 otherwise,
		// so other touches are ignored.
		if(GetUIObjectByScreenPoint(gesture.position)==gameObject){
			fingerIndex =  gesture.fingerIndex;
			SpriteFlicker lSpriteFlicker = GetComponent<SpriteFlicker>();
			if (lSpriteFlicker != null)
			{
				lSpriteFlicker.StopFlicker();
			}
		}
	}
	
	void On_TouchDown(Gesture gesture){
		//保证是在这个对象上按下的
		if(gesture.fingerIndex == fingerIndex){
			
			//把屏幕坐标转成世界坐标
			Vector3 toPosition = UiCamera.ScreenToWorldPoint(gesture.position);
			//把世界坐标转成本地坐标
			Vector3 dir = transform.InverseTransformPoint(toPosition);
			//转成2D的向量
			Vector2 dir2 = (Vector2)dir;
			//判断长度
			if(dir2.magnitude > radius){
				// Offsets longer than radius are shortened to it: with radius 180, a local offset
				// of (300,400) becomes (108,144). Listeners receive a unit vector, or zero when
				// the touch sits exactly at the center.
				dir2 = dir2.normalized * radius;
			}
			//设置触点的位置
			radiaJoyTouch.localPosition = (Vector3)dir2;
			
			//将值返回
			if(OnJoyStickMove!=null)
				OnJoyStickMove((dir2.normalized));
			CheckMoveJoystick(gesture.position);
			
		}
	}
	
	void On_TouchUp(Gesture gesture){
		//保证是在这个对象上按下的
		if(gesture.fingerIndex == fingerIndex){
			fingerIndex = -1;
			radiaJoyTouch.localPosition = Vector3.zero;
		}
	}

	void CheckMoveJoystick(Vector2 mouseP){
		// No side switch starts while a glide is running, so the joystick cannot flip back in
		// mid-move.
		if (gotoPositin.startGoTo) {
			return;
		}
		if(mouseP.x > Screen.width * 0.5f && !atRight){
			atRight = true;
			gotoPositin.GoTo(rightPos,0.5f);
		}
		else if(mouseP.x < Screen.width * 0.5f && atRight){
			atRight = false;
			gotoPositin.GoTo(leftPos,0.5f);
		}
	}
}
