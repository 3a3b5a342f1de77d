/*
 * Physics-driven tank body. A 2D stick direction passes through the current control effect, turns
 * the body to face it and slides the rigidbody along its forward by speed times frame time, which
 * also scrolls the track texture. FixedUpdate pushes the tank back upright when it tilts too far,
 * and it lets the engine pitch fall when no move happened since the last step. Ground contact
 * comes from the collision enter and exit list, and camp changes are copied onto the turret.
 */
using UnityEngine;
using System.Collections.Generic;

public class BaseTankBody : TankWorldLifeObject
{
	public bool canMove = true;
	public BuffProperty speed;
	public BaseTurret baseTurret;
	private bool keepBalance = true;

	/// <summary>
	/// This is compared with the dot of the body's up and world up, which is the cosine of the
	/// tilt; below it the tank is pushed back upright.
	/// </summary>
	private float cosMaxInclineRad = 0.1736482f;

	public TankTrack track;

	[HideInInspector]
	public List<Collider> colliders = new List<Collider> ();

	private bool moved;

	public AudioSource engineSound;
	private float minPitch = 0.6f;
	private float maxPitch = 1.2f;

	private BaseControlEffect controlEffect;

	public override CampType ObjectCampType {
		set {
			base.ObjectCampType = value;
			if (baseTurret != null) {
				baseTurret.ObjectCampType = value;
			}
		}
	}


	public bool KeepBalance {
		get{ return keepBalance; }
		set{ keepBalance = value;}
	}

	public bool OnGround {
		get {
			bool on = false;
			// The list is walked backwards so RemoveAt does not shift unvisited entries; destroyed
			// or disabled colliders are pruned until a live one is found, so reading this property
			// changes the list.
			if (colliders.Count > 0) {
				for (int i = colliders.Count - 1; i >= 0; i--) {
					Collider c = colliders [i];
					if (c != null && c.enabled) {
						on = true;
						break;
					}
					colliders.RemoveAt (i);
				}
			}

			return on;
		}
	}

	public BaseControlEffect ControlEffect {
		get {
			if (controlEffect == null) {
				// The pass-through effect is created lazily, so setting ControlEffect to null
				// restores normal steering.
				controlEffect = new NormalControlEffect ();
			}
			return controlEffect;
		}
		set {
			controlEffect = value;
		}
	}


	protected override void Start ()
	{
		
		base.Start ();

		// This replaces the center of mass Unity computes from the colliders with a fixed local
		// point 0.3 above the origin.
		rigidBody.centerOfMass = new Vector3 (0, 0.3f, 0);

		if (baseTurret != null) {
			baseTurret.TankBody = this;
		}
		// The top pitch scales with speed relative to 5, read once here: speed 5 keeps 1.2, and
		// speed 2.5 gives 0.6 + 0.6 * 0.5 = 0.9.
		maxPitch = (maxPitch - minPitch) * speed.Value / 5f + minPitch;

		if (engineSound != null) {
			if (engineSound.enabled) {
				engineSound.Play ();
			}
			engineSound.pitch = minPitch;
		}

	}



	protected void FixedUpdate ()
	{
		if (keepBalance) {
			if (Vector3.Dot (transform.up, Vector3.up) < cosMaxInclineRad) {
				Vector3 face = transform.up;
				if (face.y < 0f) {
					
					face.y = 0f;
					face.Normalize ();
				}
				// The axis is perpendicular to both the body's up and world up, so a fixed torque
				// of 120 rolls the body back toward upright.
				Vector3 torqueAxis = Vector3.Cross (face, Vector3.up);
						
				rigidBody.AddTorque (torqueAxis.normalized * 120);
			}
		}

		// MoveTowards sets moved; if there was no move since the last physics step, the pitch
		// eases down toward minPitch.
		if (moved) {
			moved = false;
		} else {
			EngineSound (0);
		}

	}

	public virtual void RotateTowards (Vector2 dir)
	{

		// The new forward keeps dir's heading but lies in the plane perpendicular to the current
		// up, so turning keeps the slope. On flat ground with dir (0,1): face is (0,0,1),
		// horizonAxis is (-1,0,0) and tempFace is (0,0,1).
		Vector3 face = new Vector3 (dir.x, 0, dir.y).normalized;
		Vector3 up = transform.up;

		Vector3 horizonAxis = Vector3.Cross (face, Vector3.up).normalized;





		Vector3 tempFace = Vector3.Cross (up, horizonAxis).normalized;

		rigidBody.MoveRotation (Quaternion.LookRotation (tempFace, up));
	}

	public virtual void MoveTowards (Vector2 dir)
	{

		// Driving needs ground contact, or being in water when the object can live there.
		if (!OnGround && (!inWater || !canAliveInWater)) {
			return;
		}

		if (canMove) {
			// A tank on its side or upside down cannot drive.
			if (transform.up.y <= 0f) {
				return;
			}

			dir = ControlEffect.MoveTowards (dir);

			Vector2 moveDir = new Vector2 ();
			float mod = dir.magnitude;
			// There are two speed tiers. A magnitude above 0.7 gives full speed, 0.1 to 0.7 gives
			// half, and anything lower is ignored. For example, (0.3,0.4) has magnitude 0.5, so
			// moveDir has length 0.5.
			if (mod > 0.7f) {
				moveDir = dir.normalized;
			} else if (mod > 0.1f) {
				moveDir = dir.normalized * 0.5f;
			} else {
				return;
			}
			moved = true;
			EngineSound (moveDir.magnitude);


			RotateTowards (moveDir);

			float percent = 1 * moveDir.magnitude;
			// Speed drops by 20% of InWaterPercent; a value of 0.5 gives percent 1 * 0.9.
			if (inWater && FloatObj != null) {
				percent *= 1 - FloatObj.InWaterPercent * 0.2f;
			}

			Vector3 position = rigidBody.position;

			float moveDistance = speed.Value * percent * Time.deltaTime;
			position += transform.forward * moveDistance;

			rigidBody.MovePosition (position);

			if (track != null) {
				track.UpdateTankTrackByMoveDis (moveDistance);
			}

		}
	}

	private void EngineSound (float speedPercent)
	{
		if (engineSound == null) {
			return;
		}

		// Each call moves the pitch 0.02 toward Lerp(minPitch, maxPitch, speedPercent), clamped so
		// it never passes the target. Going from 0.6 to 1.2 takes 30 calls.
		float targetPitch = Mathf.Lerp (minPitch, maxPitch, speedPercent);
		if (engineSound.pitch < targetPitch) {
			engineSound.pitch += 0.02f;
			engineSound.pitch = Mathf.Clamp (engineSound.pitch, minPitch, targetPitch);
		} else {
			engineSound.pitch -= 0.02f;
			engineSound.pitch = Mathf.Clamp (engineSound.pitch, targetPitch, maxPitch);
		}

	}

	protected void OnCollisionEnter (Collision c)
	{
		// Any collision counts as contact for OnGround, not only collisions with the ground.
		colliders.Add (c.collider);
	}

	protected void OnCollisionExit (Collision c)
	{
		colliders.Remove (c.collider);
	}

	protected override void OnDead ()
	{
		base.OnDead ();
		if (engineSound != null) {
			engineSound.Stop ();
		}
	}


	/// <summary>
	/// Disabling the AudioSource silences it; OnResume enables it again and restarts playback.
	/// </summary>
	private  void OnPause ()
	{
		if (engineSound != null) {
			engineSound.enabled = false;
		}
	}

	private  void OnResume ()
	{
		if (engineSound != null) {
			engineSound.enabled = true;
			engineSound.Play ();
		}
	}

	void OnGameOver ()
	{
		if (engineSound != null) {
			engineSound.enabled = false;
		}
	}
}
