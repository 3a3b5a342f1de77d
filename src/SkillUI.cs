/*
 * Picks its skill icon sprite from the current load stage cast to TankType.
 */
using UnityEngine;

public class SkillUI : TankWorldBase {
	public enum SkillIndex {
		First = 1,
		Second,
	}
	public UISprite skillSprite;
	public SkillIndex index;

	void Start() {
		int currentStage = GetCurrentLoadStage();
		var tankType = (TankType)currentStage;
		// First is 1, so the name is the tank type name, then "Skill", then 1 or 2.
		skillSprite.spriteName = tankType.ToString() + "Skill" + (int)index;
	}

}
