/*
 * Holds a float stat whose effective value is a base value changed by temporary debuffs, and
 * raises onValueChanged whenever a debuff is added or removed. A constant-value debuff is stored
 * on its own and overrides the base. Other debuffs are summed onto the base.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class BuffProperty
{
		public delegate void OnValueChanged ();

		public event OnValueChanged onValueChanged;

		public float minValue;
		[HideInInspector]
		public TemporaryDebuff constantDebuff;
		public float originValue = 5f;
		[HideInInspector]
		public List<TemporaryDebuff> debuffs = new List<TemporaryDebuff> ();

		public float Value {
				get {
						if (constantDebuff == null && debuffs.Count == 0) {
								return originValue;
						} else if (constantDebuff != null) {
								// A constant debuff wins over the list and the base, floored only
								// at minValue. For example, a constant 2 with minValue 3 reads as
								// 3.
								return Mathf.Max (constantDebuff.gainOrReduceValue, minValue);
						} else {
								var v = originValue;
								foreach (var debuff in debuffs) {
										if (debuff.debuffType == TemporaryDebuff.TemporaryDebuffType.constantValue) {
												return debuff.gainOrReduceValue;
										}

										v += debuff.gainOrReduceValue;
								}

								// The sum is floored at zero first, then at minValue. Base 5 with
								// debuffs -3 and -4 sums to -2, which becomes 0 and then minValue.
								if (v < 0) {
										v = 0;
								}

								return Mathf.Max (v, minValue);
						}
				}
				set {
						// Only the base changes, and no change event is raised; active debuffs
						// still apply on the next read.
						originValue = value;
				}
		}

		public void AddDebuff (TemporaryDebuff td)
		{
				if (td.debuffType == TemporaryDebuff.TemporaryDebuffType.constantValue) {
						// Only one constant debuff is held, so adding another replaces it.
						constantDebuff = td;
				} else if (!debuffs.Contains (td)) {
						// A debuff already in the list is ignored, and new ones go to the front.
						debuffs.Insert (0, td);
				}

				if (onValueChanged != null) {
						onValueChanged.Invoke ();
				}
		}

		public void RemoveDebuff (TemporaryDebuff td)
		{
				if (td.debuffType == TemporaryDebuff.TemporaryDebuffType.constantValue) {
						constantDebuff = null;
				} else {
						debuffs.Remove (td);
				}

				if (onValueChanged != null) {
						onValueChanged.Invoke ();
				}
		}
}
