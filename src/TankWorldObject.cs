/*
 * World object that carries a camp and a volume computed lazily, and offers two hostility checks.
 * The volume is computed once by GetObjectVolume and cached, with -1 marking it as not yet
 * computed.
 */
using UnityEngine;

public abstract class TankWorldObject : TankWorldBase
{
	public CampType campType;
	[HideInInspector]
	public float density;
	private float volume=-1;

	public virtual CampType ObjectCampType {
		get {
			return campType;
		}
		set {
			campType = value;
		}
	}

	public float Volume {
		get {
			if (volume < 0) {
				volume = GetObjectVolume (this);
			}
			return volume;
		}
	}

	/// <summary>
	/// This reads the campType fields directly rather than ObjectCampType. An independent target is
	/// always hostile, and so is any other camp that differs from this one.
	/// </summary>
	public virtual bool IsHostile (TankWorldObject o)
	{
		if (o.campType != CampType.independent) {
			if (this.campType != o.campType) {
				return true;
			} else {
				return false;
			}
		} else {
			return true;
		}
	}

	public static bool IsHostile (CampType a, CampType b)
	{
		// Objects in the same camp are hostile only when that camp is independent.
		if (a == CampType.independent || b == CampType.independent) {
			return true;
		}
		if (a != b) {
			return true;
		} else {
			return false;
		}
	}

}
