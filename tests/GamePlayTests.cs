/*
 * Tests the game by building the example's scene for a level with Scene.Load, playing it in Host's
 * 0.1 s frames and calling GamePlay's methods as buttons would. Each test then checks which
 * objects are active, the texts, the stored PlayerPrefs and the lines printed to the console.
 * Start redirects the console into the test's writer, seeds the level, car and score prefs, and
 * plays one frame so the behaviours have woken before any assertion. Drop fires a drop point's
 * trigger directly with the current vehicle's collider. PlayerPrefs live in a file that outlasts
 * each test, so a test that checks a stored value first sets the keys it depends on.
 */
using System;
using System.IO;
using System.Numerics;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GamePlayTests
{
    /// <summary>
    /// xUnit makes a new instance per test, so each test reads only its own output. Later Start
    /// calls in the same test append to the same writer.
    /// </summary>
    StringWriter output = new StringWriter();

    // Loads the example's scene for the level and plays its first frame.
    GamePlay Start(int level, int carIndex = 0)
    {
        Console.SetOut(output);
        // Written before Scene.Load so the game reads them when its behaviours wake. The score of
        // 700 is the base that the reward sums below add to.
        PlayerPrefs.SetInt("CurrentLevel", level);
        PlayerPrefs.SetInt("CarIndex", carIndex);
        PlayerPrefs.SetInt("Score", 700);
        GamePlay game = Scene.Load();
        // AddComponent defers Awake and Start, so they run in this frame, followed by the first
        // Update.
        Host.Play(0.1f);
        return game;
    }

    // The physics' part: the current vehicle enters the drop point's trigger.
    static void Drop(GamePlay game, GameObject dropPoint)
    {
        // SendMessage reaches behaviours on hidden objects too, so this check keeps a test from
        // scoring a drop the game never put out.
        Assert.True(dropPoint.activeSelf);
        dropPoint.SendMessage("OnTriggerEnter", game.playerMiniMapTarget.m_Target.GetComponent<Collider>());
    }

    [Fact]
    public void StartingALoadLevelSendsOutItsFirstATV()
    {
        // Level 1 is mission index 0: a Load mission on track 1.
        GamePlay game = Start(1);
        GamePlay.Missions mission = game._Missions[0];
        GameObject truck = game.PlayerCars[0];
        Assert.True(mission.levelToActivate.activeSelf);
        Assert.True(truck.activeSelf);
        Assert.Equal(mission.playerPosition.position, truck.transform.position);
        Assert.Equal(mission.playerPosition.rotation, truck.transform.rotation);
        // The truck stays frozen while the ATV is driven; only the ATV's body is freed.
        Assert.Equal(RigidbodyConstraints.FreezeAll, truck.GetComponent<Rigidbody>().constraints);
        Assert.True(game.bikeControlls.activeSelf);
        Assert.False(game.carControls.activeSelf);
        Assert.True(mission.ATVs[0].activeSelf);
        Assert.Equal(RigidbodyConstraints.None, mission.ATVs[0].GetComponent<Rigidbody>().constraints);
        Assert.Same(mission.ATVs[0].transform, game.bikeCam.target);
        Assert.Same(mission.ATVs[0], game.playerMiniMapTarget.m_Target);
        Assert.False(game.playerCam.gameObject.activeSelf);
        Assert.Equal("任务目标", game.customerDialog_txt.text);
        Assert.Equal("将车开到目标处", game.driverDialog_txt.text);
        Assert.Equal("700", game.onPlayTotalScore_txt.text);
        AudioSource audio = game.GetComponent<AudioSource>();
        Assert.Contains(audio.clip, game.tracks);
        Assert.True(audio.isPlaying);
        // Only the first track's ramp and its first drop point are out.
        Assert.True(TruckController.ins.ramp1.activeSelf);
        Assert.False(TruckController.ins.ramp2.activeSelf);
        Assert.True(TruckController.ins.firstTrackDropPoints[0].activeSelf);
        Assert.False(TruckController.ins.firstTrackDropPoints[1].activeSelf);
    }

    [Fact]
    public void TheBriefingClosesAfterFiveSeconds()
    {
        GamePlay game = Start(1);
        // Start left the clock at 0.1 s, so these checks fall at 4.9 s and 5.3 s, either side of
        // the five-second mark.
        Host.Play(4.8f);
        Assert.True(game.dialog_pnl.activeSelf);
        Assert.Null(game.timerTxt.text);
        Host.Play(0.4f);
        Assert.False(game.dialog_pnl.activeSelf);
        Assert.True(game.miniMap.activeSelf);
        Assert.StartsWith("01:", game.timerTxt.text);
        Assert.True(game._Missions[0].myTimer < 90);
    }

    [Fact]
    public void RunningOutOfTimeFailsTheLevel()
    {
        GamePlay game = Start(1);
        // Set just above zero, so a single 0.1 s frame of countdown empties it.
        game._Missions[0].myTimer = 0.05f;
        Host.Play(5.2f);
        // The timer stops at zero rather than going negative, and the fail panel comes only in the
        // half second after.
        Assert.Equal(0, game._Missions[0].myTimer);
        Assert.False(game.LevelFail_pnl.activeSelf);
        Host.Play(0.5f);
        Assert.True(game.LevelFail_pnl.activeSelf);
        Assert.False(game.OnPlay_pnl.activeSelf);
        Assert.False(game.miniMap.activeSelf);
        Assert.False(game.bikeControlls.activeSelf);
        // The analytics stub prints the status and both progression strings, so this line is the
        // fail event for level 1.
        Assert.Contains("[Analytics] NewProgressionEvent Fail Levels Level1", output.ToString());
    }

    [Fact]
    public void FromLevelEightTheFirstTruckAsksForTheUpgrade()
    {
        // Level 8 is mission index 7 (Unload on track 3). With car index 0, the upgrade panel
        // opens instead of the minimap.
        GamePlay game = Start(8);
        Assert.True(game.upgradeInstruction_pnl.activeSelf);
        Assert.False(game.miniMap.activeSelf);
        Assert.True(game.PlayerCars[0].activeSelf);

        // A second Start rebuilds the whole scene, so game and all its objects are new; car index
        // 1 selects the upgraded truck.
        game = Start(8, 1);
        Assert.False(game.upgradeInstruction_pnl.activeSelf);
        Assert.Equal(1, game.carIndex);
        Assert.True(game.PlayerCars[1].activeSelf);
        Assert.False(game.PlayerCars[0].activeSelf);
    }

    [Fact]
    public void StartingAnUnloadLevelDrivesTheFirstATVOffItsTrack()
    {
        // Level 4 is index 3: Unload on track 1, so the first ramp's ATVs are used one at a time.
        GamePlay game = Start(4);
        TruckController truck = TruckController.ins;
        Assert.True(truck.ATVsFirstRamp[0].activeSelf);
        Assert.False(truck.ATVsFirstRamp[1].activeSelf);
        Assert.Equal(RigidbodyConstraints.None, truck.ATVsFirstRamp[0].GetComponent<Rigidbody>().constraints);
        Assert.Same(truck.ATVsFirstRamp[0], game.playerMiniMapTarget.m_Target);
        Assert.True(truck.ramp1.activeSelf);
        Assert.False(truck.ramp2.activeSelf);
        // An Unload mission drives to its levelToActivate, so no track drop point is shown.
        Assert.DoesNotContain(truck.firstTrackDropPoints, dropPoint => dropPoint.activeSelf);
    }

    [Fact]
    public void StartingLevelThreeHandsTheLoadedTruckToTheDriver()
    {
        // Level 3 is index 2: Transport on track 2, so the truck itself is driven.
        GamePlay game = Start(3);
        TruckController truck = TruckController.ins;
        GameObject player = game.PlayerCars[0];
        Assert.True(game.carControls.activeSelf);
        Assert.False(game.bikeControlls.activeSelf);
        Assert.Equal(RigidbodyConstraints.None, player.GetComponent<Rigidbody>().constraints);
        Assert.True(player.GetComponent<RCC_CarControllerV3>().canControl);
        Assert.True(player.GetComponent<RCC_CarControllerV3>().engineRunning);
        Assert.Same(player, game.playerCam.playerCar);
        Assert.Same(player, game.playerMiniMapTarget.m_Target);
        // Level 3 parks ATVs all along the second track and takes the ramps in.
        Assert.All(truck.dumyATVsSecondRamp, atv => Assert.True(atv.activeSelf));
        Assert.All(truck.secondTrackDropPoints, dropPoint => Assert.False(dropPoint.activeSelf));
        Assert.False(truck.ramp1.activeSelf || truck.ramp2.activeSelf || truck.ramp3.activeSelf);
    }

    [Fact]
    public void ALoadLevelEndsWhenEachATVIsParkedOnTheTruck()
    {
        GamePlay game = Start(1);
        GameObject[] dropPoints = TruckController.ins.firstTrackDropPoints;
        // Plays past the briefing before the first drop.
        Host.Play(5.2f);
        Drop(game, dropPoints[0]);
        Assert.False(dropPoints[0].activeSelf);
        // The first drop hands control to the mission's second ATV.
        Assert.Same(game._Missions[0].ATVs[1], game.playerMiniMapTarget.m_Target);
        Assert.False(game.LevelUp_pnl.activeSelf);
        Drop(game, dropPoints[1]);
        // The level-up panel appears a frame after the last drop, not during the trigger itself.
        Host.Play(0.1f);
        Assert.True(game.LevelUp_pnl.activeSelf);
        Assert.Equal("奖励: 250", game.reward_txt.text);
        Assert.Equal("额外奖励: 150", game.fair_txt.text);
        // The seeded 700 plus the reward of 250 plus the bonus of 150 gives 1100.
        Assert.Equal("1100", game.totalScore_txt.text);
        Assert.Contains("[Analytics] NewProgressionEvent Complete Levels Level1", output.ToString());
        // A trigger after the level is complete must not pay again, so the score stays 1100.
        Drop(game, dropPoints[1]);
        Host.Play(0.1f);
        Assert.Equal(1100, PlayerPrefs.GetInt("Score"));
    }

    [Fact]
    public void AnUnloadLevelEndsWhenTheLastATVReachesItsTarget()
    {
        // Level 4 takes three ATVs off track 1 to the same target.
        GamePlay game = Start(4);
        GameObject target = game._Missions[3].levelToActivate;
        Drop(game, target);
        Assert.Same(TruckController.ins.ATVsFirstRamp[1], game.playerMiniMapTarget.m_Target);
        Assert.False(TruckController.ins.ATVsFirstRamp[0].activeSelf);
        Drop(game, target);
        // Two of the three drops do not finish the level.
        Assert.False(game.levelComplete);
        Drop(game, target);
        Host.Play(0.1f);
        Assert.True(game.LevelUp_pnl.activeSelf);
        // The finished Unload level adds 420 to the seeded 700.
        Assert.Equal(1120, PlayerPrefs.GetInt("Score"));
    }

    [Fact]
    public void ATransportLevelEndsWhenTheTruckReachesItsTarget()
    {
        GamePlay game = Start(3);
        // In Transport, the truck's first trigger ends the level.
        Drop(game, game._Missions[2].levelToActivate);
        Host.Play(0.1f);
        Assert.True(game.LevelUp_pnl.activeSelf);
        Assert.False(game.carControls.activeSelf);
        // The truck is frozen again once the level is won; 1100 is 700 plus 400.
        Assert.Equal(RigidbodyConstraints.FreezeAll, game.PlayerCars[0].GetComponent<Rigidbody>().constraints);
        Assert.Equal(1100, PlayerPrefs.GetInt("Score"));
    }

    [Fact]
    public void LevelTwoParksItsFirstATVAtTheSecondDropPoint()
    {
        // Level 2 is index 1: Load on track 2, whose first ATV parks at drop point [1] while [0]
        // stays hidden.
        GamePlay game = Start(2);
        GameObject[] dropPoints = TruckController.ins.secondTrackDropPoints;
        Assert.True(TruckController.ins.dumyATVsSecondRamp[2].activeSelf);
        Assert.False(dropPoints[0].activeSelf);
        Drop(game, dropPoints[1]);
        // After the drop, the next drop point along the track is the one shown.
        Assert.True(dropPoints[2].activeSelf);
        Assert.Same(game._Missions[1].ATVs[1], game.playerMiniMapTarget.m_Target);
    }

    [Fact]
    public void PausingStopsTimeAfterASecondAndResumingRestartsIt()
    {
        GamePlay game = Start(1);
        // Plays past the briefing, so pausing acts on a running level.
        Host.Play(5.5f);
        game.PauseUnPause();
        RCC_CarControllerV3 engine = game.PlayerCars[0].GetComponent<RCC_CarControllerV3>();
        Assert.True(game.Pause_pnl.activeSelf);
        Assert.False(game.OnPlay_pnl.activeSelf);
        Assert.False(engine.engineRunning);
        Assert.Equal(0.2f, game.GetComponent<AudioSource>().volume);
        // Time stops only after about a second of pause, so 1.2 s is enough to see timeScale at 0.
        Host.Play(1.2f);
        Assert.Equal(0, Time.timeScale);

        game.PauseUnPause();
        // Resuming brings time back at once and raises the music from 0.2 back to 0.5.
        Assert.Equal(1, Time.timeScale);
        Assert.False(game.Pause_pnl.activeSelf);
        Assert.True(game.OnPlay_pnl.activeSelf);
        Assert.True(engine.engineRunning);
        Assert.Equal(0.5f, game.GetComponent<AudioSource>().volume);
    }

    [Fact]
    public void ResumingWithinASecondOfPausingKeepsTimeRunning()
    {
        GamePlay game = Start(1);
        Host.Play(5.5f);
        game.PauseUnPause();
        // Half a second is short of the one-second stop. The whole second played after resuming
        // shows that time never stops.
        Host.Play(0.5f);
        game.PauseUnPause();
        Host.Play(1f);
        Assert.Equal(1, Time.timeScale);
        Assert.False(game.Pause_pnl.activeSelf);
    }

    [Fact]
    public void TheSlowMotionCameraCirclesTheTruckFacingIt()
    {
        GamePlay game = Start(1);
        Transform camera = game.slowMotionCamera.transform;
        Vector3 truck = game.PlayerCars[0].transform.position;
        // The distance before the rotation starts, which the circling must keep.
        float distance = Vector3.Distance(camera.position, truck);
        game.CameraRotate();
        Host.Play(1f);
        Assert.True(game.slowMotionCamera.activeSelf);
        Assert.NotEqual(Vector3.Zero, camera.position);
        // The same distance to three decimals means the camera moves on a circle around the truck.
        Assert.Equal(distance, Vector3.Distance(camera.position, truck), 3);
        // The camera's forward is +z turned by its rotation. A dot product of 1 with the unit
        // vector towards the truck means it faces the truck.
        Vector3 forward = Vector3.Transform(Vector3.UnitZ, camera.rotation);
        Assert.Equal(1, Vector3.Dot(forward, Vector3.Normalize(truck - camera.position)), 4);
    }

    [Fact]
    public void TheTimerLabelFloorsTheSeconds()
    {
        GamePlay game = Start(1);
        // 119.6 s floors to 119 s, which is 1 minute 59 seconds; rounding would give 02:00.
        game._Missions[0].myTimer = 119.6f;
        game.ConvertTimer();
        Assert.Equal("01:59", game.timerTxt.text);
    }

    [Fact]
    public void LevelSixTakesAllTheRampsIn()
    {
        // Level 6 is index 5, a Transport mission on track 1, and like level 3 it keeps every ramp
        // in.
        Start(6);
        TruckController truck = TruckController.ins;
        Assert.False(truck.ramp1.activeSelf || truck.ramp2.activeSelf || truck.ramp3.activeSelf);
    }

    [Fact]
    public void EachSteeringModeDisablesItsOwnButton()
    {
        GamePlay game = Start(1);
        game.Tilt();
        RCC_Settings settings = RCC_Settings.Instance;
        // In order: the accelerometer and steering-wheel settings, then whether the Tilt, Steering
        // and Menul buttons can be pressed.
        bool[] Modes() => new[] { settings.useAccelerometerForSteering, settings.useSteeringWheelForSteering, game.Tilt_btn.interactable, game.Steering_btn.interactable, game.Menul_btn.interactable };
        // Each mode turns its own setting on and the other off, and makes only its own button
        // unpressable. Buttons clears both settings.
        Assert.Equal(new[] { true, false, false, true, true }, Modes());
        game.Steering();
        Assert.Equal(new[] { false, true, true, false, true }, Modes());
        game.Buttons();
        Assert.Equal(new[] { false, false, true, true, false }, Modes());
    }

    [Fact]
    public void TheSoundButtonMutesAndUnmutes()
    {
        GamePlay game = Start(1);
        game.triggerAudio();
        Assert.Equal(0, AudioListener.volume);
        // volImg[0], as Scene set it.
        Assert.Equal("Mute", game.volumeBtn.GetComponent<Image>().sprite.name);
        game.triggerAudio();
        Assert.Equal(1, AudioListener.volume);
        Assert.Equal("Volume", game.volumeBtn.GetComponent<Image>().sprite.name);
    }

    [Fact]
    public void CarChangePutsTheChosenTruckWhereTheCurrentOneStands()
    {
        // Level 3, so the truck is the driven car and stands at mission 3's player position.
        GamePlay game = Start(3);
        game.CarChange("UpgradedTruck");
        GameObject upgraded = game.playerCam.playerCar;
        // Named without a "(Clone)" suffix and carrying the car controller.
        Assert.Equal("UpgradedTruck", upgraded.name);
        Assert.NotNull(upgraded.GetComponent<RCC_CarControllerV3>());
        Assert.Equal(game._Missions[2].playerPosition.position, upgraded.transform.position);
        Assert.Equal(game._Missions[2].playerPosition.rotation, upgraded.transform.rotation);
        Assert.False(game.PlayerCars[0].activeSelf);
        // The new truck is the current car: it is out, and resuming from a pause starts it.
        Assert.True(upgraded.activeSelf);
        game.PauseUnPause();
        game.PauseUnPause();
        Assert.True(upgraded.GetComponent<RCC_CarControllerV3>().engineRunning);
        Assert.Equal(RigidbodyConstraints.None, upgraded.GetComponent<Rigidbody>().constraints);
        // Choosing the current truck again replaces it and leaves no second one out.
        game.CarChange("UpgradedTruck");
        Assert.False(upgraded.activeSelf);
        Assert.True(game.PlayerCars[game.carIndex].activeSelf);
        Assert.Same(game.playerCam.playerCar, game.PlayerCars[game.carIndex]);
    }

    [Fact]
    public void NextLevelRestartAndMainMenuLoadTheirScenes()
    {
        GamePlay game = Start(5);
        // Set first, so the result does not depend on prefs left by earlier tests.
        PlayerPrefs.SetInt("Level5Stars", 0);
        PlayerPrefs.SetInt("UnlockedLevels", 2);
        game.NextLevel();
        // LevelCompleted keeps the better star count and unlocks level 5 + 1 = 6.
        Assert.Equal(3, PlayerPrefs.GetInt("Level5Stars"));
        Assert.Equal(6, PlayerPrefs.GetInt("UnlockedLevels"));
        Assert.Equal("LevelSelection", Host.loading);
        Assert.Contains("[Ads] ShowInterstitial 1", output.ToString());

        // A level already passed unlocks nothing new.
        game = Start(1);
        game.NextLevel();
        // Level 1 + 1 = 2 is not above 6, so the unlocked count stays.
        Assert.Equal(6, PlayerPrefs.GetInt("UnlockedLevels"));

        game = Start(1);
        game.PauseUnPause();
        // Long enough for the pause to stop time, so Restart has to set timeScale back to 1.
        Host.Play(1.2f);
        game.Restart();
        Assert.Equal("MainScene", Host.loading);
        Assert.Equal(1, Time.timeScale);

        Start(1).MainMenu();
        // The main menu button leads to the InAppPurchase scene.
        Assert.Equal("InAppPurchase", Host.loading);
    }

    [Fact]
    public void QuitAndTheStoreLinks()
    {
        GamePlay game = Start(1);
        game.rateUrl();
        game.moregames();
        game.QuitGame();
        string printed = output.ToString();
        Assert.Contains("[Unity] Application.OpenURL https://play.google.com/store/apps/details?id=com.example.biketransporter", printed);
        Assert.Contains("[Unity] Application.OpenURL https://play.google.com/store/apps/dev?id=0000000000000000000", printed);
        Assert.Contains("[Unity] Application.Quit", printed);
        // Application.Quit's flag, which the host program checks after each command.
        Assert.True(Host.quit);
    }
}
