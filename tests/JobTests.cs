/*
 * Plays each player-facing job end to end through the Play helpers. Each test starts a fresh
 * program with Play.Start or Play.StartWith and drives it with scripted commands such as click,
 * key, wait, hold and ad through GameScene.Run. It then reads the result from active objects,
 * singletons, saved prefs and the text log that Play.Start routes Engine.Out into. Play.Start
 * resets the game's statics and deletes the prefs file unless told to keep it, so tests don't see
 * each other's progress. ShootSafely and ShootIntoObstacle step frames until a condition holds or
 * a frame limit runs out, so later asserts check whatever state they stopped on.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>One test for each job of shared/JOBS.md, played through the host's scene.</summary>
public class JobTests
{
    [Fact]
    public void StartUpLoadsSavedDataAndOpensTheMainWindow()
    {
        // StartWith starts once, writes these prefs, then restarts with them kept, so the asserts
        // below check values loaded at start-up rather than values set on a running game.
        GameScene scene = Play.StartWith(() =>
        {
            PlayerPrefs.SetInt("Key_curLevel", 2);
            // The best score is saved as a string while the other keys are ints, yet it must come
            // back as the number 99 in historyMaxScore.
            PlayerPrefs.SetString("Key_historyMaxScore", "99");
            PlayerPrefs.SetInt("Key_GoldCount", 40);
            PlayerPrefs.SetInt("Key_curSkinIndex", 1);
            // A saved status of 0 must show the sound_off sprite on the Voice button at start-up.
            PlayerPrefs.SetInt("Key_SoundEffectStatus", 0);
        });
        Assert.Equal("关卡 2", Play.Text("MainWindow/Level"));
        Assert.Equal("40", Play.Text("MainWindow/Jewel"));
        Assert.Equal("sound_off", Play.Find("Voice").GetComponent<UnityEngine.UI.Image>().sprite.name);
        Assert.NotNull(Play.Find("FreeJewel"));
        Assert.Equal(99, SceneControl.Instance.historyMaxScore);
        Assert.True(SkinMgr.Instance.isOwnSkin(1));
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void SoundToggleIsKeptAcrossARestartAndSilencesSoundSys()
    {
        GameScene scene = Play.Start();
        scene.Run("click Voice");
        Assert.Equal("sound_off", Play.Find("Voice").GetComponent<UnityEngine.UI.Image>().sprite.name);
        // Play.Start(true) keeps the prefs file but resets statics, so the muted state seen after
        // this restart can only have come from saved data.
        scene = Play.Start(true);
        Assert.Equal("sound_off", Play.Find("Voice").GetComponent<UnityEngine.UI.Image>().sprite.name);
        SoundSys.Instance.PlaySoundByType(SoundType.die);
        // While muted, PlaySoundByType writes no line starting with sound: to the log; after the
        // second click the same call logs sound: die.
        Assert.DoesNotContain("sound:", Play.Log.ToString());
        scene.Run("click Voice");
        SoundSys.Instance.PlaySoundByType(SoundType.die);
        Assert.Contains("sound: die", Play.Log.ToString());
    }

    [Fact]
    public void FreeGemsAreGivenOnlyForAWatchedAd()
    {
        GameScene scene = Play.Start();
        scene.Run("click FreeJewel");
        // The click only requests an ad, seen as sendAD(3) in the log; the gem balance must not
        // change until an ad answer arrives.
        Assert.Contains("sendAD(3)", Play.Log.ToString());
        // An answer ending in 0 leaves the balance at 0, while one ending in 1 adds 10 gems, shows
        // the tip and hides the FreeJewel button.
        scene.Run("ad 2,0");
        Assert.Equal("0", Play.Text("MainWindow/Jewel"));
        scene.Run("ad 2,1");
        Assert.Equal("10", Play.Text("MainWindow/Jewel"));
        Assert.Equal("获得10钻石！", Play.Text("FreeJewelTip/Text"));
        Assert.Null(Play.Find("FreeJewel"));
    }

    [Fact]
    public void HitsScoreTheLevelAndAClearedRingMovesToTheNextSegment()
    {
        GameScene scene = Play.Start();
        scene.Run("click Start");
        // The first call only waits for the ring to hold all 36 bricks; the second fires until at
        // least six are gone, and a burst can remove more than six.
        Play.ShootSafely(() => Play.Bricks == 36);
        Play.ShootSafely(() => Play.Bricks <= 30);
        int hits = 36 - Play.Bricks;
        // The score is the hit count times CurLevel, while the window's Score label shows the hit
        // count itself.
        Assert.Equal(hits * SceneControl.Instance.CurLevel, SceneControl.Instance.PlayScore);
        Assert.Equal(hits.ToString(), Play.Text("PlayWindow/Score"));
        // Firing until the road index reaches 1 clears the first ring; that clear must credit 3
        // gems and mark two LevelItems on the Bar as passed.
        Play.ShootSafely(() => RoadMgr.Instance.GetCurRoadItemIndex() == 1);
        Assert.Equal(3, GoldMgr.Instance.GetCoin);
        Assert.Equal(2, Play.Find("Bar").GetComponentsInChildren<LevelItem>().Count(i => i.passImageGo.activeSelf));
        GameScene.Frames(100);
        // After 100 frames the player must stand at the next segment's move position along z,
        // compared to 3 decimal places.
        Assert.Equal(RoadMgr.Instance.roadItems[1].movePos.position.z, RPlayer.Instance.transform.position.z, 3);
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void AShellHittingAnObstacleEndsTheRunAndOpensTheRevivePanel()
    {
        GameScene scene = Play.Start();
        scene.Run("click Start");
        Play.ShootSafely(() => Play.Bricks == 36);
        // ShootIntoObstacle waits until an obstacle comes within 5 degrees of the line of fire,
        // then fires for 10 frames, which must end the run.
        Play.ShootIntoObstacle();
        Assert.False(SceneControl.Instance.isPlaying);
        Assert.Contains("sound: die", Play.Log.ToString());
        Assert.Contains("device: vibrate", Play.Log.ToString());
        // The revive panel is up after 50 frames, but Continue is still hidden then; it is shown
        // after 160 frames in all.
        GameScene.Frames(50);
        Assert.NotNull(Play.Find("RevivePanel"));
        Assert.Null(Play.Find("Continue"));
        GameScene.Frames(110);
        Assert.NotNull(Play.Find("Continue"));
    }

    [Fact]
    public void AWatchedReviveAdResetsTheSegmentAndPlayGoesOn()
    {
        GameScene scene = Play.Start();
        scene.Run("click Start");
        Play.ShootSafely(() => Play.Bricks == 36);
        // Three bricks are hit before the crash, so after the revive the segment's return to 36
        // bricks shows that it was reset.
        Play.ShootSafely(() => Play.Bricks <= 33);
        Play.ShootIntoObstacle();
        scene.Run("wait 60");
        scene.Run("click Revive");
        Assert.Contains("sendAD(4)", Play.Log.ToString());
        // The answer to the sendAD(4) request, given as watched, must close the panel and resume
        // play.
        scene.Run("ad 1,1");
        Assert.Null(Play.Find("RevivePanel"));
        Assert.True(SceneControl.Instance.isPlaying);
        Play.ShootSafely(() => Play.Bricks == 36);
        Play.ShootSafely(() => Play.Bricks == 35);
        Assert.Equal(35, Play.Bricks);
    }

    [Fact]
    public void GivingUpShowsTheResultAndAWatchedAdDoublesTheAward()
    {
        GameScene scene = Play.Start();
        scene.Run("click Start");
        // Firing until PlayCoin is positive makes the award non-zero, so a doubled award can be
        // told apart from the plain one.
        Play.ShootSafely(() => SceneControl.Instance.PlayCoin > 0);
        int coins = SceneControl.Instance.PlayCoin;
        Play.ShootIntoObstacle();
        // The 150-frame wait gives the Continue button time to appear before it is clicked.
        scene.Run("wait 150");
        scene.Run("click Continue");
        Assert.Equal("x" + coins, Play.Text("Award/AwardText"));
        Assert.Equal("最高分：" + SceneControl.Instance.PlayScore, Play.Text("ResultPanel/Best"));
        scene.Run("click Double");
        scene.Run("ad 4,1");
        // A fresh start has a balance of 0, so the doubled award becomes the whole balance; with 3
        // coins, for example, the panel shows x3 and the balance becomes 6.
        Assert.Equal(coins * 2, GoldMgr.Instance.GetCoin);
        Assert.Equal("获得" + coins * 2 + "钻石！", Play.Text("FreeJewelTip/Text"));
        Assert.Null(Play.Find("Double"));
        scene.Run("click Home");
        Assert.NotNull(Play.Find("MainWindow"));
        // Going home must put PlayScore back to 0.
        Assert.Equal(0, SceneControl.Instance.PlayScore);
    }

    [Fact]
    public void ClearingTheLastRingPassesTheLevelAndNextBuildsTheNextStage()
    {
        GameScene scene = Play.Start();
        // The sky material is read before playing so that the stage switch after Next can be
        // detected.
        string sky = EnvironmentSetting.Instance.skyBox.material.name;
        scene.Run("click Start");
        // Firing until play stops clears the whole first stage; level 2 must then be saved and the
        // openBox sound logged.
        Play.ShootSafely(() => !SceneControl.Instance.isPlaying);
        Assert.Equal(2, PlayerPrefs.GetInt("Key_curLevel"));
        Assert.Contains("sound: openBox", Play.Log.ToString());
        scene.Run("wait 50");
        scene.Run("click Next");
        // The next stage has three segments, matched by three LevelItems on the Bar.
        Assert.Equal(3, RoadMgr.Instance.roadItems.Count);
        Assert.Equal(3, Play.Find("Bar").GetComponentsInChildren<LevelItem>().Length);
        Assert.NotEqual(sky, EnvironmentSetting.Instance.skyBox.material.name);
        Assert.Equal("关卡 2", Play.Text("PlayWindow/Level"));
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void TheBonusStageSpendsShellsAndPassesWhenTheyRunOut()
    {
        GameScene scene = Play.StartWith(() => PlayerPrefs.SetInt("Key_curLevel", 3));
        scene.Run("click Start");
        // Level 3 is the bonus stage, which starts with 24 shells shown as x24.
        Assert.Equal("x24", Play.Text("Shell/ShellNum"));
        float angle = Play.Segment.pillarElementSpawner.transform.eulerAngles.z;
        scene.Run("wait 60");
        // The bonus ring turns by itself, so its angle differs after 60 frames, and its brick
        // carries the Award_Day material.
        Assert.NotEqual(angle, Play.Segment.pillarElementSpawner.transform.eulerAngles.z);
        Assert.Equal("Award_Day", Play.Segment.pillarElementSpawner.GetComponentInChildren<PlilarElementTrigger>().transform.GetChild(0).GetComponent<MeshRenderer>().material.name);
        // hold keeps firing for the given frames: 40 frames spend some shells but not all, and 200
        // more use them up, which must raise the level to 4 and show the PassPanel 60 frames
        // later.
        scene.Run("hold 40");
        Assert.InRange(RPlayer.Instance.ShellNum, 1, 23);
        scene.Run("hold 200");
        Assert.Equal(0, RPlayer.Instance.ShellNum);
        Assert.Equal(4, SceneControl.Instance.CurLevel);
        scene.Run("wait 60");
        Assert.NotNull(Play.Find("PassPanel"));
    }

    [Fact]
    public void SkinsAreBoughtWithGemsSelectedAndUnlockedByVideos()
    {
        GameScene scene = Play.Start();
        scene.Run("click Skin");
        // The shop lists five skins, and the second one's price label reads 50.
        Assert.Equal(5, Play.Find("Group").transform.childCount);
        Assert.Equal("50", Play.Find("Group").transform.GetChild(1).Find("Price/PriceText").GetComponent<UnityEngine.UI.Text>().text);
        // With a balance of 0 the click on skin 2 shows JewelTip and buys nothing; once 60 gems
        // are added, the same click spends 50, leaving 10, and switches the car and the saved skin
        // to 2.
        scene.Run("click SkinItem 2");
        Assert.NotNull(Play.Find("JewelTip"));
        Assert.False(SkinMgr.Instance.isOwnSkin(2));
        GoldMgr.Instance.AddGold(60);
        scene.Run("click SkinItem 2");
        Assert.Equal("10", Play.Text("SkinDlg/Jewel"));
        Assert.Equal("skin_02", Play.Find("BuyTip").transform.Find("Skin").GetComponent<UnityEngine.UI.Image>().sprite.name);
        Assert.Equal("car_02(Clone)", SkinSys.Instance.carMode.name);
        Assert.Equal(2, PlayerPrefs.GetInt("Key_curSkinIndex"));
        // Clicking skin 1 swaps the car model back to car_01.
        scene.Run("click SkinItem 1");
        Assert.Equal("car_01(Clone)", SkinSys.Instance.carMode.name);
        // Skin 4 is still locked after one video and owned after the second.
        scene.Run("click Video 2");
        Assert.False(SkinMgr.Instance.isOwnSkin(4));
        scene.Run("click Video 2");
        Assert.True(SkinMgr.Instance.isOwnSkin(4));
        // a video skin that needs a single watch unlocks on it
        Launch.Instance._skinConfig.resetData(new List<List<string>> { "5;skin_05;2;0;car_05;1".Split(';').ToList() });
        // initDict is run on the replaced one-row table before the click, so the lookup for skin 5
        // uses the new row.
        Launch.Instance._skinConfig.initDict();
        scene.Run("click Video 2");
        Assert.True(SkinMgr.Instance.isOwnSkin(5));
    }

    [Fact]
    public void TheBackKeyOpensTheExitDialogWhoseButtonsCloseOrQuit()
    {
        GameScene scene = Play.Start();
        // Escape shows up in the log as an ad request and an exit call; Cancel then closes
        // ExitGameDlg, and a second Escape followed by Sure must set Engine.quitRequested.
        scene.Run("key Escape");
        Assert.Contains("sendAD(10)", Play.Log.ToString());
        Assert.Contains("UtilAPI.ExitGame()", Play.Log.ToString());
        scene.Run("click Cancel");
        Assert.Null(Play.Find("ExitGameDlg"));
        scene.Run("key Escape");
        scene.Run("click Sure");
        Assert.True(Engine.quitRequested);
    }

    [Fact]
    public void LAndMKeysChangeTheEnvironmentAndItsColours()
    {
        GameScene scene = Play.Start();
        EnvironmentSetting env = EnvironmentSetting.Instance;
        string sky = env.skyBox.material.name;
        // Key L switches the environment: the sky changes and the pillar material becomes
        // listEnvSet[1]'s.
        scene.Run("key L");
        Assert.NotEqual(sky, env.skyBox.material.name);
        Assert.Equal(env.listEnvSet[1].pillarMT, RoadMgr.Instance._pillarMT);
        Color before = env.pillarElementMT_01.color;
        // Key M changes the pillar element colour and takes the obstacle colour from
        // listEnvSet[1].
        scene.Run("key M");
        Assert.NotEqual(before, env.pillarElementMT_01.color);
        Assert.Equal(env.listEnvSet[1].obstacleColor, env.ObstacleMT.color);
    }

    [Fact]
    public void GAndPKeysReachTheGameServerThatTheSettingNames()
    {
        // A GameServer runs on a free loopback port, and the host is pointed at it through
        // RING_SERVER_URL.
        var server = new GameServer.Server(FreePort());
        server.Start();
        try
        {
            string host = System.IO.Path.Combine(System.AppContext.BaseDirectory, "Host.dll");
            // The host runs as a separate dotnet process reading its settings from the environment
            // set here; RING_PREFS names a new temp file, so no other test's saved data is seen.
            var start = new System.Diagnostics.ProcessStartInfo("dotnet", "\"" + host + "\"") { RedirectStandardInput = true, RedirectStandardOutput = true };
            start.Environment["RING_SERVER_URL"] = server.Url;
            start.Environment["RING_PREFS"] = System.IO.Path.GetTempFileName();
            using var process = System.Diagnostics.Process.Start(start);
            // Closing standard input marks the end of the commands; the test then reads all output
            // and waits for the process to exit.
            process.StandardInput.Write("key G\nkey P\n");
            process.StandardInput.Close();
            string output = process.StandardOutput.ReadToEnd();
            process.WaitForExit();
            // The output must hold a timestamp callback and a callback with JSON starting with
            // app_type, and Single requires the server to have recorded exactly one event, with
            // brand xiaomi.
            Assert.Matches(@"callback str : \d{4}-\d\d-\d\d \d\d:\d\d:\d\d", output);
            Assert.Contains("callback str : {\"app_type\"", output);
            Assert.Equal("xiaomi", server.Events.Single()["brand"]);
        }
        finally
        {
            // Stopping the server in finally frees the port even when an assert fails.
            server.Stop();
        }
    }

    static int FreePort()
    {
        // Binding to port 0 makes the OS choose an unused port; the number is read, and the port
        // is released for the server to use.
        var listener = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
        listener.Start();
        int port = ((System.Net.IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    [Fact]
    public void TheMountCreatesTheMainWindowFromItsPrefabOnce()
    {
        GameScene scene = Play.Start();
        // A second ChangeWindows with the same id must reuse the first MainWindow(Clone) instead
        // of adding a second child to the mount.
        UIWindowMount.ChangeWindows(UIWindowID.Main, "MainWindow");
        Transform mount = Play.Find("UIWindowMount").transform;
        Assert.Equal("MainWindow(Clone)", mount.GetChild(0).name);
        Assert.True(mount.GetChild(0).gameObject.activeSelf);
        UIWindowMount.ChangeWindows(UIWindowID.Main, "MainWindow");
        Assert.Equal(1, mount.childCount);
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void TheDataTablesParseAndAnswerLookUps()
    {
        GameScene scene = Play.Start();
        Launch launch = Launch.Instance;
        // Skin 4 is a video skin, skin 5 unlocks at level 5, and the unknown id 9 and prefab name
        // none both give null.
        Assert.Equal(SkinType.vedio, launch._skinConfig.GetSkinInfo(4).getType);
        Assert.True(launch._skinConfig.IsVedioType(4));
        Assert.True(launch._skinConfig.IsPassLevelType(5));
        Assert.Equal(5, launch._skinConfig.ReturnPassLevelDic()[5]);
        Assert.Null(launch._skinConfig.GetSkinInfo(9));
        // The stage table has three stages, the third being the bonus stage.
        Assert.Equal(3, RoadMgr.Instance.stageConfig.GetStageNum());
        Assert.Equal(RoadType.BonusStage, RoadMgr.Instance.stageConfig.GetStageInfo(3).roadType);
        Assert.Equal(3, RoadMgr.Instance.roadListConfig.ReturnRoadClipNum());
        Assert.Null(RoadMgr.Instance.roadListConfig.GetRoadPrefab("none"));
        Assert.Equal("Obstacle_Long", launch._obstacleTypeConfig.GetObstacleTypeInfo(2).obName);
        Assert.Equal("Obstacle_Long(Clone)", launch._obstacleTypeListConfig.GetElementPrefab("Obstacle_Long").name);
        Assert.Equal("skin_03", launch._skinImageConfig.GetSkinIcon("skin_03").name);
        Assert.Equal(3, Play.Segment.pillarElementSpawner._roadItemInfo.pillarElementInfo.coinNum);
    }

    [Fact]
    public void TheSceneComponentsAnswerTheirMessages()
    {
        GameScene scene = Play.Start();
        // Quit opens the same ExitGameDlg that the back key opens.
        scene.Run("click Quit");
        Assert.NotNull(Play.Find("ExitGameDlg"));
        Assert.True(SkinSys.Instance.carMode.GetComponent<RenderVis>().IsVisible);
        scene.Run("key LeftShift");
        Assert.DoesNotContain("log: nValue", Play.Log.ToString()); // the seeded draw has no repeat to log
        scene.Run("click Start");
        // Once play starts, the power slider's target colour must be green.
        Assert.Equal(Color.green, Play.Find("Power").GetComponent<SliderColors>().target.color);
        scene.Run("key C");
        // Key C spawns one self-destructing effect, which is gone 60 frames later.
        Assert.Single(Play.Find("Effects").GetComponentsInChildren<Autodestruct>());
        scene.Run("wait 60");
        Assert.Empty(Play.Find("Effects").GetComponentsInChildren<Autodestruct>());
        Play.ShootSafely(() => Play.Bricks == 36);
        scene.Run("key P");
        // After key P, the current road clip's zhuzi renderer uses RoadMgr's _pillarMT.
        Assert.Equal(RoadMgr.Instance._pillarMT, RoadMgr.Instance.curRoadClip.transform.Find("zhuzi").GetComponent<MeshRenderer>().material);
        scene.Run("hold 3");
        // Single fails unless exactly one active shell exists after 3 frames of holding.
        GameObject shell = Engine.objects.Single(g => g.activeInHierarchy && g.GetComponent<ShellControl>() != null);
        // SetShellLayer(true) must move the live shell onto Layer.Move.
        RoadMgr.Instance.SetShellLayer(true);
        Assert.Equal(Layer.Move, shell.layer);
        scene.Run("wait 30");
        // Assert.False uses the GameObject's conversion to bool, which in Unity is false once the
        // object is destroyed, so the shell must be gone after 30 frames.
        Assert.False(shell);
    }
}
