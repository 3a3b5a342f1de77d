/*
 * Timed debuff that counts its duration down each frame once InitWithProperty has set start, then
 * removes itself. The gain value and its type are stored for subclasses to apply.
 */
using UnityEngine;

public abstract class TemporaryDebuff : BaseDebuff
{
	public enum TemporaryDebuffType
	{
		normalGainOrReduce,
		constantValue
	}

	protected bool start;
	protected float duration;
	public float gainOrReduceValue;
	public TemporaryDebuffType debuffType;

	protected virtual void Update ()
	{
		if (start) {
			duration -= Time.deltaTime;
			if (duration <= 0) {
				RemoveDebuff ();
			}
		}
	}

	public virtual void InitWithProperty (float pDuration, float value)
	{
		start = true;
		duration = pDuration;
		gainOrReduceValue = value;
	}

}
