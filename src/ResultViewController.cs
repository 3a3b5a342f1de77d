/*
 * Fills the result screen. It sets the title's localization key and color from the outcome, then
 * starts a counting animation for each score line.
 */
using UnityEngine;

public class ResultViewController : BaseViewController {
	public UILabel victoryLabel;
	public UILocalize victoryLocalize;
	public GrowingNumber levelPass;
	public GrowingNumber kill;
	public GrowingNumber skill;
	public GrowingNumber health;
	public GrowingNumber findCubes;
	public GrowingNumber totalScore;
	public GrowingNumber totalCoins;
	public GrowingNumber totalCubes;

	public void ShowResult (bool victory, int levelPassS, int killS, int skillS, int healthS, int findCubesS, int tScores, int tCoins)
	{
		victoryLocalize.key = victory ? "Victory" : "Failed";
		victoryLabel.color = victory ? Color.white : TGray;
		// Any line whose score is zero shows a gray dash instead of counting.
		levelPass.ShowNumber(levelPassS);
		kill.ShowNumber(killS);
		skill.ShowNumber(skillS);
		health.ShowNumber(healthS);
		findCubes.ShowNumber(findCubesS);

		totalScore.ShowNumber(tScores);
		totalCoins.ShowNumber(tCoins);
		// The cube total shows the found-cubes value, so both lines always display the same
		// number.
		totalCubes.ShowNumber(findCubesS);
	}
}
