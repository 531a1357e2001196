// One test for each job of the game's scripts, run through the example host's scenes, frames and
// clicks as a player would run them.
using System;
using System.IO;
using System.Linq;
using Invector.CharacterController;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.Utility;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Tests share static state (Console, PlayerPrefs, AudioListener.volume, static fields of the
/// scripts), which is why the assembly turns off xUnit's parallel runs. xUnit builds a new instance
/// for each test, so each test starts with an empty output writer.
/// </summary>
public class GameTests
{
    readonly StringWriter output = new StringWriter();

    public GameTests()
    {
        // The preferences file lives in the temp folder and is wiped on every construction.
        // ShootRaycast.shootRayCast is a static, so it is reset here or a value set by an earlier
        // test would carry over.
        Environment.SetEnvironmentVariable("PLAYERPREFS", Path.Combine(Path.GetTempPath(), "game-tests-prefs.txt"));
        PlayerPrefs.DeleteAll();
        ShootRaycast.shootRayCast = false;
        // Everything the game writes with Console goes into output, which the tests read through
        // Lines.
        Console.SetOut(output);
    }

    /// <summary>
    /// RemoveEmptyEntries drops the empty piece after the last newline and any blank lines, so
    /// "a\nb\n" gives exactly two lines.
    /// </summary>
    string[] Lines() => output.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries);
    /// <summary>
    /// Commands run in the given order, each through Host.Run, for example "click Panel Method
    /// arg", "wait seconds" or "move Object x y z".
    /// </summary>
    static void Do(params string[] commands) => Array.ForEach(commands, Host.Run);
    static GameObject Find(string name) => GameObject.Find(name);
    static bool Shown(string name) => GameObject.Find(name) != null;
    /// <summary>
    /// No object of that name gives a NullReferenceException, which fails the test at that point.
    /// </summary>
    static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();
    /// <summary>
    /// Only sets the health to zero; the game's reaction is seen after a following wait.
    /// </summary>
    static void Kill(string enemy) => Get<vCharacter>(enemy).currentHealth = 0;
    static string Scene() => SceneManager.GetActiveScene().name;

    /// <summary>
    /// Only root objects of the active scene count, and only active ones, so a clone that is
    /// switched off drops out of the result.
    /// </summary>
    static GameObject[] Clones(string prefab) =>
        SceneManager.GetActiveScene().GetRootGameObjects().Where(o => o.name == prefab + "(Clone)" && o.activeSelf).ToArray();

    /// <summary>From the menu through the vehicle panel to the mission picker's button.</summary>
    static GamePlayController Play(int mission)
    {
        // The short wait at the end lets the mission scene come up before its GamePlayController
        // is looked up.
        Host.Start();
        Do("click MainPanel OnClickNext", "click VehiclePanel OnClickNext", "click LevelPanel OnClickPlayMission " + mission, "wait 0.05");
        return Get<GamePlayController>("GamePlayController");
    }

    [Fact]
    public void FirstStartSavesTheDefaultsAndKeepsProgress()
    {
        Host.Start();
        Do("wait 0.05");
        // The key is passed as the message, so a failure names the preference that is missing or
        // not zero.
        foreach (var key in new[] { "Control", "Sound", "VS", "MS", "ML", "V2L", "V3L", "V4L", "V5L", "V6L", "Mission", "PlayerCoins" })
            Assert.True(PlayerPrefs.HasKey(key) && PlayerPrefs.GetInt(key) == 0, key);
        Assert.Equal(1, PlayerPrefs.GetInt("V1L"));

        // After the wipe only the coins and a V1L of 0 are stored; a restart must keep the 1500
        // coins but set V1L back to 1.
        PlayerPrefs.DeleteAll();
        PlayerPrefs.SetInt("PlayerCoins", 1500);
        PlayerPrefs.SetInt("V1L", 0);
        Host.Start();
        Do("wait 0.05");
        Assert.Equal((1500, 1), (PlayerPrefs.GetInt("PlayerCoins"), PlayerPrefs.GetInt("V1L")));
    }

    [Fact]
    public void MenuOpensPanelsAndLinksOut()
    {
        Host.Start();
        Do("wait 0.3", "click MainUtill OnClickExit", "click ExitPanel OnClickBack", "wait 0.05");
        // An alpha strictly between 0.1 and 0.9 means the black screen is caught partway through
        // its fade.
        Assert.InRange(Get<Image>("BlackScreen").color.a, 0.1f, 0.9f);
        Do("click MainUtill OnBtnClickSound", "click MainPanel OnClickExit", "click MainUtill OnClickMoreGames",
            "click MainUtill OnClickRatesUs", "click MainUtill OnClickSetting", "click MainPanel OnClickNext", "wait 0.05");
        // Just after Next, all three panels are up at once; the 0.1 s wait that follows is what
        // lets MainPanel go.
        Assert.True(Shown("SettingPanel") && Shown("VehiclePanel") && Shown("MainPanel"));
        Do("wait 0.1");
        Assert.False(Shown("MainPanel"));
        Do("click MainUtill OnClickExit", "click ExitPanel OnClickBack", "wait 0.05");
        Assert.True(Shown("MainPanel") && Shown("ExitPanel"));
        Do("wait 0.1", "click MainUtill OnClickYes");
        Assert.False(Shown("ExitPanel"));
        // The whole output must equal these five lines in this order: one click sound, one
        // interstitial numbered 0, two open lines and quit. Any other line written by the clicks
        // above fails the test.
        Assert.Equal(new[] { "play click", "ad: interstitial 0", "open https://play.google.com/store/apps/dev?id=0000000000000000000",
            "open market://details?id=com.example.herogame", "quit" }, Lines());
    }

    [Fact]
    public void SettingsMoveTheTicksAndAreKept()
    {
        Host.Start();
        Do("click MainUtill OnClickSetting", "wait 0.05");
        // Each settings button pairs with the only tick that may show and the Control value
        // stored: steering 1, tilt 2, UI 0.
        foreach (var (method, tick, control) in new[] { ("OnClickSteeringButton", "SteeringTick", 1), ("OnClickTiltButton", "TiltTick", 2), ("OnClickUiButton", "UITick", 0) })
        {
            Do("click SettingPanel " + method);
            // Where keeps the fixed order of the three ticks, so the result equals a one-element
            // array only when exactly the expected tick is shown.
            Assert.Equal(new[] { tick }, new[] { "UITick", "SteeringTick", "TiltTick" }.Where(Shown));
            Assert.Equal(control, PlayerPrefs.GetInt("Control"));
        }
        // OnClickSoundof sets the volume to 0, stores Sound 1, shows SoundOn and hides SoundOf;
        // OnClickSoundon turns each of these back.
        Do("click SettingPanel OnClickSoundof");
        Assert.True(AudioListener.volume == 0 && PlayerPrefs.GetInt("Sound") == 1 && Shown("SoundOn") && !Shown("SoundOf"));
        Do("click SettingPanel OnClickSoundon");
        Assert.True(AudioListener.volume == 1 && PlayerPrefs.GetInt("Sound") == 0 && !Shown("SoundOn") && Shown("SoundOf"));

        // Values written straight into the preferences must be read again by the next start, here
        // as tilt control and sound off.
        PlayerPrefs.SetInt("Control", 2);
        PlayerPrefs.SetInt("Sound", 1);
        Host.Start();
        Do("click MainUtill OnClickSetting", "wait 0.05");
        Assert.True(Shown("TiltTick") && !Shown("UITick") && Shown("SoundOn") && AudioListener.volume == 0);
    }

    [Fact]
    public void ShopStepsThroughTheVehiclesAndSellsForCoins()
    {
        Host.Start();
        // Two Right clicks from Vehicle1 land on Vehicle3, which is locked and costs 1500.
        Do("click MainPanel OnClickNext", "wait 0.2", "click VehiclePanel OnClickRight", "click VehiclePanel OnClickRight");
        Assert.True(Shown("Vehicle3") && !Shown("Vehicle2") && Shown("Lock") && Shown("UnlockBtn"));
        Assert.Equal("1500", Get<Text>("priceTxt").text);
        Do("click VehiclePanel OnclickBuy", "wait 0.05");
        Assert.True(Shown("insufficent") && Shown("Lock"));
        // With no coins the purchase only shows the insufficient notice; coins and V2L, which
        // holds this vehicle's unlock, stay 0.
        Assert.Equal((0, 0), (PlayerPrefs.GetInt("PlayerCoins"), PlayerPrefs.GetInt("V2L")));

        PlayerPrefs.SetInt("PlayerCoins", 2000);
        Do("click VehiclePanel OnclickBuy", "wait 0.05");
        Assert.True(!Shown("Lock") && !Shown("UnlockBtn"));
        // 2000 coins less the 1500 price leaves 500, shown in userCoin as well.
        Assert.Equal((500, 1, "500"), (PlayerPrefs.GetInt("PlayerCoins"), PlayerPrefs.GetInt("V2L"), Get<Text>("userCoin").text));
        Assert.Equal("play buy", Lines().Last());

        // From Vehicle3, four Right clicks end at Vehicle6, not past it; six Left clicks from
        // there end at Vehicle1, so the extra click in each direction changes nothing.
        for (int i = 0; i < 4; i++) Do("click VehiclePanel OnClickRight");
        Assert.True(Shown("Vehicle6") && Shown("Lock") && Get<Text>("priceTxt").text == "3000");
        for (int i = 0; i < 6; i++) Do("click VehiclePanel OnClickLeft");
        Assert.True(Shown("Vehicle1") && !Shown("Vehicle2") && !Shown("Lock") && Get<Text>("priceTxt").text == "0");
        Do("click VehiclePanel OnClickRight", "click VehiclePanel OnClickNext");
        // VS stores the chosen vehicle counted from 0: Vehicle2 gives 1.
        Assert.Equal(1, PlayerPrefs.GetInt("VS"));
        Assert.True(Shown("LevelPanel") && !Shown("VehiclePanel"));
    }

    [Fact]
    public void PickerOpensTheUnlockedMissionsAndPlaysThem()
    {
        PlayerPrefs.SetInt("PlayerCoins", 700);
        PlayerPrefs.SetInt("Mission", 3);
        Host.Start();
        Do("click MainPanel OnClickNext", "click VehiclePanel OnClickNext", "wait 0.3");
        Assert.Equal("700", Get<Text>("userCoin").text);
        var buttons = Get<LevelSelection>("LevelPanel").Buttons;
        // With Mission 3 stored, buttons 0 to 3 are enabled and their second child is hidden;
        // every later button is disabled with that child shown.
        Assert.All(buttons.Select((b, i) => (b, open: i <= 3)), p =>
            Assert.Equal((p.open, !p.open), (p.b.GetComponent<Button>().enabled, p.b.transform.GetChild(1).gameObject.activeSelf)));
        Do("click LevelPanel OnClickRight", "wait 0.25");
        // After Right and 0.25 s, button 15 has reached its full x scale of 1.
        Assert.True(Shown("Mission15") && !Shown("Mission5") && buttons[15].transform.localScale.x == 1);
        Do("click LevelPanel OnClickLeft");
        Assert.True(!Shown("Mission15") && Shown("Mission5"));

        // An argument that is not a number leaves the scene on Menu and MS at 0.
        Do("click LevelPanel OnClickPlayMission x", "wait 0.05");
        Assert.Equal(("Menu", 0), (Scene(), PlayerPrefs.GetInt("MS")));
        Do("click LevelPanel OnClickPlayMission 18", "wait 0.05");
        // Mission 18 opens the DayTime scene, while mission 2 below opens GamePlay.
        Assert.Equal(("DayTime", 18), (Scene(), PlayerPrefs.GetInt("MS")));
        Play(2);
        Assert.Equal(("GamePlay", 2), (Scene(), PlayerPrefs.GetInt("MS")));
    }

    [Fact]
    public void MissionSetupSetsTheTargetThePoliceAndTheInstructions()
    {
        // targets[mission - 3] is the slider maximum for missions 3 to 14: mission 3 gives 300,
        // mission 14 gives 2200.
        var targets = new[] { 300, 450, 600, 700, 800, 900, 1000, 1200, 1600, 1800, 2000, 2200 };
        for (int mission = 3; mission <= 14; mission++)
        {
            var game = Play(mission);
            Assert.Equal((targets[mission - 3], targets[mission - 3].ToString()), ((int)game.ScoreSlider.maxValue, game.SliderMaxValue.text));
            Assert.True(Shown("PoliceCar") && Shown("Instruction2"));
        }
        // The last mission started 0.05 s ago, so the instruction is still up at 2.95 s and gone
        // at 3.05 s.
        Do("wait 2.9");
        Assert.True(Shown("Instruction2"));
        Do("wait 0.1");
        Assert.False(Shown("Instruction2"));
    }

    [Fact]
    public void KillsFillTheBarAndCompleteTheMissionOnce()
    {
        var game = Play(2);
        Kill("Enemy0");
        Do("wait 0.05");
        // One kill adds 20 to the score bar.
        Assert.Equal(20, game.ScoreSlider.value);
        for (int i = 1; i < 9; i++) Kill("Enemy" + i);
        Do("wait 0.05");
        // Nine kills (180) do not complete mission 2, but eleven do.
        Assert.False(Shown("completepanel"));
        Kill("Enemy9");
        Kill("Enemy10");
        Do("wait 0.05");
        // On completion the time scale drops to about 0 and Mission goes from the played 2 to 3.
        Assert.True(Shown("completepanel") && Time.timeScale < 1e-6 && PlayerPrefs.GetInt("Mission") == 3);
        Kill("Enemy11");
        Do("wait 0.05");
        // A kill after completion adds no output, so completion is reported once and the output
        // holds exactly these three lines.
        Assert.Equal(new[] { "ad: interstitial 0", "Level Complete", "Updated to : 3" }, Lines());

        // With Mission already at 5, completing mission 2 again must not lower it. The failed
        // click writes the second interstitial, numbered 1.
        PlayerPrefs.SetInt("Mission", 5);
        Play(2);
        for (int i = 0; i < 10; i++) Kill("Enemy" + i);
        Do("wait 0.05", "click GamePlayController OnsMissionFailed");
        Assert.True(Shown("completepanel") && Shown("failedpanel") && PlayerPrefs.GetInt("Mission") == 5);
        Assert.Equal("ad: interstitial 1", Lines().Last());
    }

    [Fact]
    public void PauseHoldsTimeAndTheEndButtonsReload()
    {
        var game = Play(4);
        // Four seconds of pause outlast the three-second instruction, so a shown Instruction2
        // proves that game time is held.
        Do("click GamePlayController OnClickPause", "wait 4");
        Assert.True(Shown("pausepanel") && Shown("Instruction2"));
        Do("click GamePlayController OnClickResume");
        Assert.True(!Shown("pausepanel") && Time.timeScale == 1);
        Do("click GamePlayController OnClickRestart", "wait 0.05");
        // Restart must load a new scene, so the controller found afterwards is a different object.
        Assert.NotSame(game, Get<GamePlayController>("GamePlayController"));
        Do("click GamePlayController onClicknext", "wait 0.05");
        // Next goes from mission 4 to 5, whose target from the table above is 600.
        Assert.Equal((5, 600f), (PlayerPrefs.GetInt("MS"), Get<Slider>("ScoreSlider").maxValue));
        Do("click GamePlayController OnclickMainMenu", "wait 0.05");
        Assert.Equal("Menu", Scene());
    }

    [Fact]
    public void MissionZeroShowsTheJoystickAndEndsCloseToTheTarget()
    {
        Play(0);
        // Mission 0 starts with the hand hint and the joystick hidden; Hidehand turns on its
        // background, handle and hand.
        Assert.True(Shown("Hand") && !Get<Image>("joystickbg").enabled && !Shown("joyStickhand"));
        Do("click GamePlayController Hidehand", "wait 0.05");
        Assert.True(Get<Image>("joystickbg").enabled && Get<Image>("joystickHandel").enabled && Shown("joyStickhand"));
        // Positions at z 7 and z 20 do not end the mission; z 9 does, and Mission becomes 1.
        Do("move Hero 0 0 7", "wait 0.05", "move Hero 0 0 20", "wait 0.05");
        Assert.False(Shown("completepanel"));
        Do("move Hero 0 0 9", "wait 0.05");
        Assert.True(Shown("completepanel") && PlayerPrefs.GetInt("Mission") == 1);
    }

    [Fact]
    public void MissionOneBringsTheButtonsInTurnAndEndsAtTheEighthSoul()
    {
        Play(1);
        string[] buttons = { "punchbtn", "whipbtn", "summonbtn", "slambtn" };
        Assert.Equal(new[] { "punchbtn" }, buttons.Where(Shown));
        for (int soul = 1; soul <= 8; soul++)
        {
            Kill("Enemy" + (soul - 1));
            // The 3.1 s wait outlasts the delay of about 3 s before a killed enemy's soul appears.
            Do("wait 3.1");
            Assert.Equal(soul == 8, Shown("completepanel"));
            // Souls 2, 4 and 6 each bring the next button and hide the one before, so exactly one
            // button shows at a time.
            if (soul % 2 == 0 && soul < 8) Assert.Equal(new[] { buttons[soul / 2] }, buttons.Where(Shown));
        }
    }

    [Fact]
    public void WhipKillsTheFirstEnemyInLineWhileItLashes()
    {
        Play(3);
        var laser = Get<LineRenderer>("Gun");
        var rayEnd = Find("rayEnd").transform.position;
        var first = Get<vCharacter>("Enemy0");
        // The loop below steps single frames until Enemy0 dies or 2 s pass, so a whip that never
        // kills still ends the loop and fails the range check.
        float start = Time.time;
        Do("click Hero OnClickWhip", "wait 0.2");
        Assert.True(Get<Animator>("Hero").GetBool("Whip"));
        Assert.Equal(rayEnd, laser.GetPosition(1));
        while (first.currentHealth > 0 && Time.time - start < 2) PlayerLoop.Frame();
        Assert.InRange(Time.time - start, 0.25f, 0.3f);
        Assert.False(first.GetComponent<Rigidbody>().isKinematic);
        Assert.Equal(100, Get<vCharacter>("Enemy1").currentHealth);
        // At the kill the laser ends at this point instead of rayEnd; 0.8 s later it is back at
        // rayEnd.
        Assert.Equal(new Vector3(0, 1.5f, 4.5f), laser.GetPosition(1));
        Do("wait 0.8");
        Assert.Equal(rayEnd, laser.GetPosition(1));
    }

    [Fact]
    public void SlamOnTheGroundKillsWithinTheSensorRadius()
    {
        Play(3);
        // At a height of 2 the slam does nothing: the bool stays off and no effect appears.
        Do("move Hero 0 2 0", "click Hero OnClickSlam", "wait 1");
        Assert.False(Get<Animator>("Hero").GetBool("slam"));
        Assert.Empty(Clones("PowerEffect"));
        Do("move Hero 0 0 0", "click Hero OnClickSlam", "wait 0.45");
        Assert.Empty(Clones("PowerEffect"));
        Do("wait 0.1");
        // On the ground the effect appears between 0.45 and 0.55 s, at TargetPosition.
        Assert.Equal(Find("TargetPosition").transform.position, Assert.Single(Clones("PowerEffect")).transform.position);
        Assert.Empty(Clones("Decal"));
        Do("wait 0.1");
        // The decal follows between 0.55 and 0.65 s.
        Assert.Single(Clones("Decal"));
        // Enemies 0 and 1 die, while Enemy2 keeps its full 100 health.
        Assert.Equal(new[] { 0f, 0f, 100f }, new[] { 0, 1, 2 }.Select(i => Get<vCharacter>("Enemy" + i).currentHealth));
    }

    [Fact]
    public void SummonPutsTwoCompanionsAtTheMarkers()
    {
        Play(3);
        Do("click Hero GenerateCompanions", "wait 1.2");
        Assert.Empty(Clones("Companion"));
        Do("wait 0.1");
        // Both companions appear between 1.2 and 1.3 s, in the marker order Companion1 then
        // Companion2.
        Assert.Equal(new[] { "Companion1", "Companion2" }.Select(m => Find(m).transform.position), Clones("Companion").Select(c => c.transform.position));
    }

    [Fact]
    public void EnemyIsLiftedThenScoresAndLeavesItsSoul()
    {
        Play(3);
        var body = Get<Rigidbody>("Enemy0");
        // The body is made non-kinematic first, then the force switches off the navigation agent
        // and gives an upward speed of 10.
        body.isKinematic = false;
        Do("click Enemy0 AddFore 500");
        Assert.False(body.GetComponent<NavMeshAgent>().enabled);
        Assert.Equal(10, body.velocity.y);

        var hit = Get<AIHit>("Enemy1");
        Kill("Enemy1");
        // The score shows at once, while the soul stays hidden until between 2.9 and 3.1 s, when
        // the tutorial counter also reaches 1.
        Assert.True(hit.Score.activeSelf && !hit.Soul.activeSelf);
        Do("wait 2.9");
        Assert.False(hit.Soul.activeSelf);
        Do("wait 0.2");
        Assert.True(hit.Soul.activeSelf && GamePlayController.tutorialCounter == 1);
        Do("wait 3");
        // Three seconds after the soul, the enemy is switched off and tagged "Finish".
        Assert.Equal((false, "Finish"), (hit.gameObject.activeSelf, hit.tag));
    }

    [Fact]
    public void SpawnerAddsPedestriansThatLeaveThreeSecondsAfterBeingTold()
    {
        Play(3);
        Do("click PedestrianSpawner instantiatePedestrian", "click PedestrianSpawner instantiatePedestrian");
        var spawner = Find("PedestrianSpawner").transform;
        Assert.Equal(2, Clones("Pedestrian").Length);
        // Both pedestrians start at the spawner's exact position and rotation.
        Assert.All(Clones("Pedestrian"), p => Assert.Equal((spawner.position, spawner.rotation), (p.transform.position, p.transform.rotation)));
        // The told pedestrian is still counted at 2.9 s and gone at 3.1 s; Clones counts only
        // active clones.
        Do("click Pedestrian(Clone) DestroyPed", "wait 2.9");
        Assert.Equal(2, Clones("Pedestrian").Length);
        Do("wait 0.2");
        Assert.Single(Clones("Pedestrian"));
    }

    [Fact]
    public void PoliceCarSendsOutTwoOfficers()
    {
        Play(3);
        // Stopit is set beforehand so that the test can see ShowPoliceOfficer clear it.
        AutoMoveAndRotate.Stopit = true;
        Do("click PoliceCar ShowPoliceOfficer", "wait 0.25");
        Assert.False(AutoMoveAndRotate.Stopit);
        Assert.Empty(Clones("PoliceOfficer"));
        Do("wait 0.1");
        // The officers appear between 0.25 and 0.35 s, at markers p1 and p2 in that order.
        Assert.Equal(new[] { "p1", "p2" }.Select(p => Find(p).transform.position), Clones("PoliceOfficer").Select(o => o.transform.position));
    }

    [Fact]
    public void RayViewerDrawsTheWeaponRangeAlongTheCameraView()
    {
        Play(3);
        Do("move TPS 2 3 4", "wait 0.05");
        // Exactly one green ray is recorded; it starts at the moved TPS position, and (0, 0, 50)
        // is a length of 50 along the camera's forward.
        Assert.Equal((new Vector3(2, 3, 4), new Vector3(0, 0, 50), Color.green), Assert.Single(Debug.rays));
    }
}
