/*
 * Keeps the camera at a fixed offset above and behind target, easing toward it in each LateUpdate
 * with separate damping for height and for horizontal position. While no target is set, it asks
 * GetPlayerTank every frame until one exists.
 */
using UnityEngine;

[ExecuteInEditMode]
public class SmoothFollow : TankWorldBase {
	//相机跟随的目标
	public Transform target;
	//相对高度
	private float relativeHeight;
	//相对距离
	private float relativeDis;
	//理论上的高度
	private float wantedHeight;
	public float dampVertical = 3f;
	public float dampHorizontal = 8f;
		
	//相机固定的偏移量
	private Vector3 relativePos;

	void Start () {
		relativeHeight = 15;
		// The horizontal offset is chosen so that the camera's current pitch looks down at target:
		// a pitch of 45 degrees gives 15 / tan 45 = 15 units back.
		relativeDis = relativeHeight / Mathf.Tan(transform.rotation.eulerAngles.x * Mathf.Deg2Rad);
		relativePos = new Vector3(0,relativeHeight,-relativeDis);

		if (target == null) {
			GameObject playerTank = GetPlayerTank();
			if (playerTank == null)
			{
				return;
			}
			target = playerTank.transform;
		}

		transform.position = target.position + relativePos;

	}

	void LateUpdate () {
		if (target == null) {
			GameObject playerTank = GetPlayerTank();
			if (playerTank == null)
			{
				return;
			}
			target = playerTank.transform;
		}
		wantedHeight = target.position.y + relativeHeight;
		//线性插值
		float height = Mathf.Lerp(transform.position.y,wantedHeight,dampVertical * Time.deltaTime);
		// Lerp factors above 1 at long frame times snap straight to the goal instead of
		// overshooting, because Lerp clamps its factor.
		Vector3 newPosition = Vector3.Lerp(transform.position,target.position + relativePos,dampHorizontal * Time.deltaTime);
		newPosition.y = height;

		transform.position = newPosition;
	}



}
