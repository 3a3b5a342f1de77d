/*
 * Plays battle scenes end to end with hand-built controllers and views. It checks what winning,
 * losing and reviving do to saved data, energy, time scale and the views shown. Game builds the
 * scene for a level and returns the player's tank, while View, Fill and Root supply the objects
 * the scene would hold. Revivable, Choose and Kill drive the revive view. A battle is won or lost
 * by emptying the enemy or the player spawn root, which a GameOverDetector watches. Game sets gsc,
 * playerRoot and enemyRoot, so it must run before Revivable or any assert that uses them.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class GameFlowTests : GameTest
{
    /// <summary>
    /// Set by each Game call; a second Game in the same test replaces them.
    /// </summary>
    GameSceneController gsc;
    Transform playerRoot, enemyRoot;

    /// <summary>
    /// The panel starts inactive with its TweenAlpha disabled, so only the view's own showing
    /// activates it; the tests read tweenTarget.activeSelf as "shown".
    /// </summary>
    static T View<T>(string name) where T : BaseViewController
    {
        var v = Place<T>(name);
        v.tweenTarget = new GameObject(name + "Panel");
        v.tweenTarget.AddComponent<TweenAlpha>().enabled = false;   // the panel fades in and out
        v.tweenTarget.SetActive(false);
        return v;
    }

    // Every UILabel / GrowingNumber / GameObject field the scene would fill, filled with a plain object.
    static void Fill(Component c)
    {
        // Only public instance fields are filled, and only those not already holding a live Unity
        // object; Unity's truth test also treats a destroyed object as empty.
        foreach (var f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            if (f.GetValue(c) as Object) continue;
            if (f.FieldType == typeof(UILabel)) f.SetValue(c, new GameObject(f.Name).AddComponent<UILabel>());
            else if (f.FieldType == typeof(UILocalize)) f.SetValue(c, new GameObject(f.Name).AddComponent<UILocalize>());
            else if (f.FieldType == typeof(UIGrid)) f.SetValue(c, new GameObject(f.Name).AddComponent<UIGrid>());
            else if (f.FieldType == typeof(GameObject) && f.Name != "tweenTarget") f.SetValue(c, new GameObject(f.Name));
            else if (typeof(BasePlayTween).IsAssignableFrom(f.FieldType) || f.FieldType == typeof(ShowHelpGestureController))
            {
                var go = new GameObject(f.Name);
                // ShowHelpGestureController objects stay inactive, so their Awake waits while the
                // recursive Fill below fills their own fields; play-tween objects start active.
                go.SetActive(f.FieldType != typeof(ShowHelpGestureController));
                f.SetValue(c, go.AddComponent(f.FieldType));
                if (!go.activeSelf) Fill((Component)f.GetValue(c));
            }
            else if (f.FieldType == typeof(GrowingNumber))
            {
                var n = new GameObject(f.Name).AddComponent<GrowingNumber>();
                // The GrowingNumber's label sits on its own object, and the asserts read that
                // label as the number shown.
                n.numberLbl = n.gameObject.AddComponent<UILabel>();
                f.SetValue(c, n);
            }
        }
    }

    // The battle scene of a level: camera, scene controller with its views, the player's and the enemies' roots.
    SkillTankBody Game(string level)
    {
        // The start controller runs for a frame first, so the saved data exists before the level
        // loads.
        Place<StartSceneController>("StartSceneController").gameObject.SetActive(true);   // the game's first start writes its data
        Host.Run(1);
        Application.LoadLevel(level);
        Host.Run(1);
        MainCamera();
        gsc = Place<GameSceneController>("GameSceneController");
        gsc.gameObject.AddComponent<EasyTouch>();
        gsc.viewControlCenter = gsc.gameObject.AddComponent<BaseViewControlCenter>();
        gsc.resultVC = View<ResultViewController>("Result");
        gsc.endVC = View<EndViewController>("End");
        gsc.packageVC = View<BaseViewController>("Package");
        // Each view is filled while still inactive and only then activated, so its Awake sees
        // every field set.
        foreach (var v in new BaseViewController[] { gsc.resultVC, gsc.endVC, gsc.packageVC }) { Fill(v); v.gameObject.SetActive(true); }
        gsc.gameObject.SetActive(true);
        // The player root's detector reports defeat when it empties and the enemy root's reports
        // victory; Root tags the detector's own object, which is also the spawn root.
        playerRoot = Root("PlayerTankSpawnRoot", false);
        enemyRoot = Root("EnemyTankSpawnRoot", true);
        // A bare enemy is the enemy root's only child, so destroying it empties the root and wins
        // the battle.
        new GameObject("Enemy").transform.parent = enemyRoot;
        // The current tank's prefab comes from the 0PlayerTanks resources and is placed under the
        // player root; with gravity off it stays at the height it was placed.
        var tank = TankWorldBase.InstantiateResourceAndSetRoot("0PlayerTanks/" + TankWorldBase.CurrentTank, playerRoot);
        tank.GetComponent<Rigidbody>().useGravity = false;
        Host.Run(2);
        return tank.GetComponent<SkillTankBody>();
    }

    static Transform Root(string tag, bool victory)
    {
        var d = Place<GameOverDetector>(tag);
        d.tag = tag;
        d.victory = victory;
        d.gameObject.SetActive(true);
        return d.transform;
    }

    [Fact]
    public void J38_Mission_won_with_a_cube_unlocks_the_next_level_and_pays()
    {
        Game("0_1");
        // Energy starts at 3, and the test expects 4 after the win.
        TankGasolineController.Instance.CurrentEnergyCount = 3;
        int coins = DataBaseController.GetCoinCount(), cubes = DataBaseController.GetCubeCount();
        GameSceneController.getCube = true;   // the level's CubeBonus picked up (J37)
        // Destroying the only enemy triggers the victory path; two seconds cover the result view's
        // showing.
        Object.Destroy(enemyRoot.GetChild(0).gameObject);
        Host.RunSeconds(2f);

        // The expected coin gain is ValueController's bonus for 1, the second part of the level
        // name 0_1.
        int bonus = ValueController.GetLevelBonus(1);
        Assert.True(GameSceneController.victory);
        Assert.True(DataBaseController.IfStageLevelUnlocked(0, 2));
        Assert.True(DataBaseController.IfStageLevelPassed(0, 1));
        Assert.Equal(coins + bonus, DataBaseController.GetCoinCount());
        Assert.Equal(cubes + 1, DataBaseController.GetCubeCount());
        Assert.Equal(gsc.resultVC.totalScore.numberLbl.text, DataBaseController.GetScore().ToString());   // the first win's score
        Assert.Equal(4, TankGasolineController.Instance.CurrentEnergyCount);
        Assert.True(gsc.resultVC.tweenTarget.activeSelf);
        Assert.Equal(bonus.ToString(), gsc.resultVC.totalCoins.numberLbl.text);
        // One cube was collected, so the result view counts "1".
        Assert.Equal("1", gsc.resultVC.totalCubes.numberLbl.text);

        // At 300 frames a second a number still grows to its total in its time.
        gsc.resultVC.totalCoins.ShowNumber(150);
        // A 1/300-second step makes about 300 frames in the second, and the label must still reach
        // exactly 150.
        Host.RunSeconds(1f, 1 / 300f);
        Assert.Equal("150", gsc.resultVC.totalCoins.numberLbl.text);
    }

    [Fact]
    public void GameOver_defeat_shows_the_end_view_and_a_random_win_pays_400_and_experience()
    {
        Game("0_1");
        int coins = DataBaseController.GetCoinCount();
        // Destroying the player tank empties the player root, so its detector reports defeat; no
        // pass and no coins are recorded.
        Object.Destroy(playerRoot.GetChild(0).gameObject);
        Host.Run(2);
        Assert.False(GameSceneController.victory);
        Assert.True(gsc.endVC.tweenTarget.activeSelf);
        Assert.False(gsc.endVC.nextButton.activeSelf);
        Assert.False(DataBaseController.IfStageLevelPassed(0, 1));
        Assert.Equal(coins, DataBaseController.GetCoinCount());

        // The engine is reset for a second battle while this test's data folder is kept.
        Host.Reset(dataPath);
        // R0_0 is a random-mode level; its win must add exactly 400 coins within two frames,
        // before the result view's longer showing.
        Game("R0_0");
        coins = DataBaseController.GetCoinCount();
        var tank = TankWorldBase.CurrentTank;
        Object.Destroy(enemyRoot.GetChild(0).gameObject);
        Host.Run(2);
        Assert.Equal(coins + 400, DataBaseController.GetCoinCount());
        Host.RunSeconds(2f);
        Assert.Equal(gsc.resultVC.totalScore.numberLbl.text, DataBaseController.GetRandomModeScore().ToString());   // the first random win's score
        // The sum being 1 means exactly one of win count or experience rose from zero, without the
        // test fixing which one.
        Assert.Equal(1, DataBaseController.GetRandomModeTankWinTimes(tank) + DataBaseController.GetPlayerTankExperience(tank));
        Assert.True(gsc.resultVC.tweenTarget.activeSelf);
    }

    /// <summary>
    /// Game must have run first, because the view uses gsc's view control centre. gameSceneVC is
    /// filled in a second pass, after Fill(rv) has set it.
    /// </summary>
    ReviveViewController Revivable()
    {
        Place<ReviveController>("ReviveController").gameObject.SetActive(true);
        var rv = View<ReviveViewController>("Revive");
        Fill(rv);
        rv.vcCenter = gsc.viewControlCenter;
        // An empty array, so no scene objects are hidden while the revive view shows.
        rv.disableObjects = new GameObject[0];
        Fill(rv.gameSceneVC);
        rv.gameObject.SetActive(true);
        Host.Run(1);
        return rv;
    }

    /// <summary>
    /// Clicks a ChooseButton aimed at the revive view; in these tests index 1 takes the revive and
    /// 0 declines it.
    /// </summary>
    static void Choose(ReviveViewController rv, int index)
    {
        var b = Place<ChooseButton>("Choose" + index);
        b.target = rv.gameObject;
        b.index = index;
        b.gameObject.SetActive(true);
        b.SendMessage("OnClick");
    }

    void Kill(SkillTankBody tank)
    {
        tank.Health = 0;
        // Health 0 kills the tank; 1.5 seconds in 0.02-second steps (75 frames) lets the death
        // play out and the revive view open.
        Host.RunSeconds(1.5f, 0.02f);
    }

    [Fact]
    public void J39_Player_killed_gets_the_revive_view_and_a_free_revive_brings_a_new_invincible_tank()
    {
        var tank = Game("0_1");
        var rv = Revivable();
        DataBaseController.SetCanReviveOnce(true);
        // The tank is moved to (5, 0, 7) so the revived tank's x and z can be checked against
        // where it died.
        tank.transform.position = new Vector3(5, 0, 7);
        Kill(tank);
        Assert.True(rv.tweenTarget.activeSelf);
        // The revive view pauses the game: time scale 0 and state paused.
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(GameSceneController.GameState.paused, GameSceneController.gameState);

        Choose(rv, 1);
        Host.RunSeconds(0.7f);
        Assert.False(DataBaseController.GetCanReviveOnce());
        Assert.Equal(1f, Time.timeScale);
        var revived = playerRoot.GetChild(0).GetComponent<SkillTankBody>();
        // The revived tank is a new object under the player root, not the old one brought back.
        Assert.NotSame(tank, revived);
        Assert.Equal(5, revived.transform.position.x, 1);
        Assert.Equal(7, revived.transform.position.z, 1);
        Assert.True(revived.invincible);
        // Invincibility must outlast the 0.7 seconds already run but end within 3.1 seconds more.
        Host.RunSeconds(3.1f);
        Assert.False(revived.invincible);
    }

    [Fact]
    public void Revive_unpaid_purchase_gives_no_revive_a_cube_buys_one_when_not_for_money_and_no_ends_the_game()
    {
        var tank = Game("0_1");
        var rv = Revivable();
        // Without a free revive, choosing yes starts a purchase that never completes, so the game
        // stays paused, no tank appears and the purchase button shows.
        DataBaseController.SetCanReviveOnce(false);
        Kill(tank);
        Choose(rv, 1);
        Host.RunSeconds(1f);
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(0, playerRoot.childCount);
        Assert.True(rv.purchaseButton.activeSelf);
        Assert.Equal("ReviveFreely", rv.labelLocalize.Key);

        // With money revives switched off, yes spends a cube instead: 2 cubes become 1, and one
        // tank is back under the player root.
        CommonSwitch.reviveWithMoney = false;
        DataBaseController.SetCubeCount(2);
        Choose(rv, 1);
        Host.RunSeconds(1f);
        Assert.Equal(1, DataBaseController.GetCubeCount());
        Assert.Equal(1, playerRoot.childCount);

        Kill(playerRoot.GetChild(0).GetComponent<SkillTankBody>());
        // Declining after the second death shows the end view as a loss.
        Choose(rv, 0);
        Host.Run(2);
        Assert.True(gsc.endVC.tweenTarget.activeSelf);
        Assert.False(GameSceneController.victory);
    }
}
