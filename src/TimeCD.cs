/*
 * Runs cooldown timers. Every TimeCD registers itself in a shared static list when constructed,
 * and each active TimeCDController's Update ticks every live timer by the frame time. A timer's
 * length is a BuffProperty, so debuffs applied mid-cooldown can shorten the time left. Progress
 * drives a fill sprite, and a separate alert sprite can flash briefly.
 */
using UnityEngine;
using System.Collections.Generic;

public class TimeCDController : TankWorldBase
{
		// Weak references, so that a TimeCD whose owner is gone can be collected; its finalizer then removes it.
		static List<System.WeakReference> timeCDs = new List<System.WeakReference> ();

		void Update ()
		{
				var dt = Time.deltaTime;
				lock (timeCDs) {
						for (int i = 0; i < timeCDs.Count; i++) {
								var timeCD = timeCDs [i].Target as TimeCD;
								if (timeCD != null) timeCD.UpdateCD (dt);
						}
				}
		}

		public static void AddTimeCD (TimeCD tb)
		{
				lock (timeCDs) {
						// Registration is skipped if a reference to the same timer already exists.
						if (!timeCDs.Exists (r => r.Target == tb)) {
								timeCDs.Add (new System.WeakReference (tb));
						}
				}
		}

		// Called from the finalizer thread too: also drops the references already collected.
		public static void RemoveTimeCD (TimeCD tb)
		{
				lock (timeCDs) timeCDs.RemoveAll (r => r.Target == tb || !r.IsAlive);
		}
}

[System.Serializable]
public class TimeCD
{
		public delegate void OnCDFinish ();

		public event OnCDFinish onCDFinish;

		public BuffProperty totalCDTime;//总CD数
		private float cdTime;//还剩多少CD时间
		public UISprite sprite;//CD动态图片
		public UISprite alertSprite;
		[HideInInspector]
		public bool
		isCDing;//是否正在CD中
		float currentTotalTime;
		bool inAlert;
		float inAlertTime;
		float totalAlertTime = 0.5f;

		public float CDTime {
				get { 
						return cdTime;
				}

				set {
						cdTime = value;
				}
		}
		#region Constructor
		// Constructor
		public TimeCD ()
		{
				TimeCDController.AddTimeCD (this);
				totalCDTime = new BuffProperty ();
				totalCDTime.onValueChanged += OnTotalCDTimeValueChanged;


		}

		~TimeCD ()
		{
				TimeCDController.RemoveTimeCD (this);
				totalCDTime.onValueChanged -= OnTotalCDTimeValueChanged;
		}
		#endregion

		/// <summary>
		/// When the total changes mid-cooldown, the time left is capped at the new total: 8 s left
		/// with the total dropped to 5 leaves 5.
		/// </summary>
		public void OnTotalCDTimeValueChanged ()
		{
				if (isCDing) {
						currentTotalTime = totalCDTime.Value;
						if (cdTime > currentTotalTime) {
								cdTime = currentTotalTime;
						}
				}
		}

		public void UpdateCD (float dt)
		{
				if (isCDing) {

						// The finish event fires in the tick that reaches zero, before the sprite
						// is refreshed to full.
						cdTime -= dt;
						if (cdTime <= 0) {
								cdTime = 0;
								isCDing = false;

								if (onCDFinish != null) {
										onCDFinish.Invoke ();
								}
						}

						if (sprite != null) {
								var p = GetCoolDownPercent ();
								sprite.fillAmount = p;
								// The sprite shades from white at no progress to black when
								// finished.
								sprite.color = Color.Lerp (Color.white, Color.black, p);
						}

				}

				if (inAlert && alertSprite != null) {
						alertSprite.fillAmount = GetCoolDownPercent ();
						// The alert fades over 0.5 s, alpha falling from 1 to 0 before the sprite
						// is disabled.
						alertSprite.alpha = inAlertTime / totalAlertTime;
						inAlertTime -= dt;
						if (inAlertTime <= 0) {
								alertSprite.enabled = false;
								inAlert = false;
						}
				}
		}

		//开始CD
		public void StartCoolDown ()
		{
				isCDing = true;
				// The total is sampled once here; later changes reach currentTotalTime only
				// through OnTotalCDTimeValueChanged.
				cdTime = currentTotalTime = totalCDTime.Value;
	
		}

		//获得CD的比例
		public float GetCoolDownPercent ()
		{
				// A zero total counts as fully cooled down, which also avoids dividing by zero.
				if (currentTotalTime == 0) {
						return 1;
				}
				return 1 - cdTime / currentTotalTime;
		}

		public void ShowInCDAlert ()
		{
				if (alertSprite == null) {
						return;
				}

				alertSprite.enabled = true;
				inAlert = true;
				inAlertTime = totalAlertTime;
		}
}
