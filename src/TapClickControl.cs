/*
 * Moves a CharacterController to a ground point picked by tapping: a single tap walks and a double
 * tap runs. The tap handlers raycast from mainCamera, store the hit as moveTarget, and set moving
 * and the animation state, which also sets speed. Update then steers toward moveTarget on the
 * horizontal plane until it is within minDisToMove, and then switches to standing. The controller
 * sits on this object, while the animations play on player.
 */
using UnityEngine;

/// <summary>
/// 单击移动的线
/// </summary>
public class TapClickControl : MonoBehaviour {
	

	public float walkSpeed = 1f;
	public float runSpeed = 4f;

	//相机
	public Camera mainCamera;
	public Camera uiCamera;

	//移动对象
	public GameObject player;

	//当前的状态
	private State state;

	//unitychan的CharacterController组件
	private CharacterController character;
	//当前速度
	private float speed;
	/// <summary>
	/// 有没有在移动
	/// </summary>
	private bool moving;
	/// <summary>
	/// 移动的坐标
	/// </summary>
	private Vector3 moveTarget;

	//判断最小距离
	private float minDisToMove = 0.2f;
	
	void Start () {
		character = GetComponent<CharacterController>();
	}

	void Update () {
		MoveControl();
	}

	/// <summary>
	/// 事件绑定
	/// </summary>
	void OnEnable(){
		EasyTouch.On_SimpleTap += Walk;
		EasyTouch.On_DoubleTap += Run;
	}
	
	void OnDisable(){
		EasyTouch.On_SimpleTap -= Walk;
		EasyTouch.On_DoubleTap -= Run;
	}
	
	void OnDestroy(){
		EasyTouch.On_SimpleTap -= Walk;
		EasyTouch.On_DoubleTap -= Run;
	}

	/// <summary>
	/// 走
	/// </summary>
	/// <param name="gesture">Gesture.</param>
	void Walk(Gesture gesture){
		CheckIfCanMove(gesture,State.walk);
	}

	/// <summary>
	/// 跑
	/// </summary>
	/// <param name="gesture">Gesture.</param>
	void Run(Gesture gesture){
		CheckIfCanMove(gesture,State.run);
	}

	/// <summary>
	/// Taps that hit anything on uiCamera's culling layers are ignored, and so are taps whose ray
	/// from mainCamera hits no collider.
	/// </summary>
	void CheckIfCanMove(Gesture gesture,State changeState){
		//射线检测
		if(!BelrevioTool.IfCameraHitObject(uiCamera,gesture.position)){
			
			RaycastHit hit;
			Ray ray = mainCamera.ScreenPointToRay(gesture.position);
			if(Physics.Raycast(ray,out hit)){
				moveTarget = hit.point;
				//移动距离
				Vector3 dis = moveTarget - transform.position;
				dis.y = 0;
				//距离太小就不用移动
				if(dis.magnitude < minDisToMove){
					moving = false;
					MakeCharacterAnimationByState(State.stand);
					speed = 0;
				}
				//否则就开始移动
				else{
					moving = true;
					MakeCharacterAnimationByState(changeState);
				}
			}
		}
	}
	
	
	/// <summary>
	/// 根据状态来控制动画的播放
	/// </summary>
	/// <param name="changeState">State.</param>
	void MakeCharacterAnimationByState(State changeState){

		switch(changeState){
		case State.stand:
			// CrossFade and the speed change happen only when the state changes, so repeated taps
			// in the same state keep the current animation and speed.
			if(state!=State.stand){
				player.GetComponent<Animation>().CrossFade("stand",0.2f);
				speed = 0;
			}
			break;
		case State.run:
			if(state!=State.run){
				player.GetComponent<Animation>().CrossFade("run",0.2f);
				speed = runSpeed;
			}
			break;
		case State.walk:
			if(state!=State.walk){
				player.GetComponent<Animation>().CrossFade("walk",0.2f);
				speed = walkSpeed;
			}
			break;
		}

		//更新状态
		state = changeState;
	}


	/// <summary>
	/// 移动控制
	/// </summary>
	void MoveControl(){
		
		//控制unitychan的朝向和移动
		Vector3 lMoveVector = Vector3.zero;
		if(moving){
			Vector3 dis = moveTarget - transform.position;
			// Ignoring height keeps the character upright when it turns to face the target, and
			// makes arrival independent of the hit point's elevation.
			dis.y = 0;
			
			//角色朝向,一直面向移动方向
			transform.forward = dis;
			
			//距离判断
			if(dis.magnitude >= minDisToMove){
				// Only the flattened direction drives horizontal motion, at the speed chosen by
				// the last state change.
				lMoveVector = dis.normalized * speed;
			}else{
				moving = false;
				MakeCharacterAnimationByState(State.stand);
			}
		}
		
		// While airborne, vertical speed builds on the controller's last vertical velocity plus
		// one frame of gravity. On the ground, no vertical component is added.
		if(!character.isGrounded){
			lMoveVector.y = character.velocity.y + Physics.gravity.y * Time.deltaTime;
		}
		character.Move(lMoveVector*Time.deltaTime);
	}


	private enum State{
		stand,
		walk,
		run
	}

}
