/*
 * Checks the rules that the job tests rest on, mostly by calling parsers, managers and helpers
 * directly. Table rows are parsed from semicolon-separated strings through Row. Saved skin and gem
 * data is read back after Play.Start(true). Event dictionaries and Params run without a scene.
 * Tests that need the game start it with Play.Start or Play.StartWith, so each begins with fresh
 * statics and prefs; the parse test only points Engine.Out at a new log.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using Xunit;

/// <summary>The rules the jobs rest on, related cases together.</summary>
public class RuleTests
{
    /// <summary>
    /// String.Split keeps empty fields, so a row like 0;0;;;1 keeps each value in its position.
    /// </summary>
    static List<string> Row(string line)
    {
        return line.Split(';').ToList();
    }

    [Fact]
    public void TableRowsParseIntoTheirInfos()
    {
        // The log is replaced first so that the messages checked below come only from these parse
        // calls.
        Play.Log = new System.IO.StringWriter();
        Engine.Out = Play.Log;
        // The row must log the first configuration message but not the second, while still giving
        // element ids 1 and 2 and the BonusStage type.
        SpliceInfo stage = SpliceInfo.Parse(Row("7;Stage07;d;2;1,2;1;1"));
        Assert.Equal(new[] { 1, 2 }, stage.listElementTypeid);
        Assert.Equal(RoadType.BonusStage, stage.roadType);
        Assert.Contains("障碍物配置错误", Play.Log.ToString());
        Assert.DoesNotContain("柱子配件配置错误", Play.Log.ToString());

        Assert.Equal(SkinType.vedio, SkinItemInfo.Parse(Row("4;skin_04;2;0;car_04;2")).getType);

        PillarElementInfo ring = PillarElementInfo.Parse(Row("5;1;24;1;1"));
        Assert.Equal(SpawnerType.type2, ring.spType);
        Assert.Equal(missDir.left, ring.missDir);
        Assert.True(ring.isRotate);
        Assert.False(PillarElementInfo.Parse(Row("1;0;3;0;0")).isRotate);

        // Obstacle rows hold comma lists for type ids and angles; an empty list field gives an
        // empty array.
        ObstacleInfo obstacles = ObstacleInfo.Parse(Row("2;2;1,2;90,270;-1;45.5;1;1"));
        Assert.Equal(new[] { 90, 270 }, obstacles.obstacleTypeAngles);
        Assert.Equal(RotateDir.left, obstacles.rotateDir);
        Assert.Equal(45.5f, obstacles.speed);
        Assert.Equal(RotateShape.InOutBounce, obstacles.rotateShape);
        Assert.Equal(LoopType.Yoyo, obstacles.loopType);
        Assert.Empty(ObstacleInfo.Parse(Row("0;0;;;1;90;0;0")).obstacleTypeIds);

        // ParseCommaString skips empty entries and accepts spaces, but a non-number throws
        // FormatException.
        Assert.Equal(new[] { 1, 2, 3 }, Common.ParseCommaString("1, 2,,3"));
        Assert.Throws<FormatException>(() => Common.ParseCommaString("1,x"));
    }

    [Fact]
    public void SkinsAndVideoWatchesAreSavedAndReadBack()
    {
        Play.Start();
        SkinMgr.Instance.BuySkin(2);
        // Skin status is saved as one string, which holds entries for skins 1 and 2 after skin 2
        // is bought.
        Assert.Equal("2:1, 1;2, 1;", PlayerPrefs.GetString("Key_SkinStatus"));
        // One watch of skin 4 is counted but doesn't unlock it; the count is still there after the
        // restart, so a second watch unlocks it, while one watch of skin 3 is not enough.
        SkinMgr.Instance.AddSkinVedioNum(4);
        Assert.Equal(1, SkinMgr.Instance.GetSkinVedioNum(4));
        Play.Start(true);
        Assert.Equal(2, SkinMgr.Instance.CurSkinIndex);
        Assert.True(SkinMgr.Instance.isOwnSkin(2));
        Assert.False(SkinMgr.Instance.isOwnSkin(4));
        SkinMgr.Instance.AddSkinVedioNum(4);
        Assert.True(SkinMgr.Instance.isOwnSkin(4));
        SkinMgr.Instance.AddSkinVedioNum(3);
        Assert.False(SkinMgr.Instance.isOwnSkin(3));
    }

    [Fact]
    public void GemsCanBeSpentDownToTheBalanceAndNoFurther()
    {
        Play.Start();
        GoldMgr.Instance.AddGold(50);
        // Spending more than the balance returns false and leaves it at 50; spending exactly the
        // balance succeeds and saves 0, and the -1 default shows the key was written.
        Assert.False(GoldMgr.Instance.SpendGold(51));
        Assert.Equal(50, GoldMgr.Instance.GetCoin);
        Assert.True(GoldMgr.Instance.SpendGold(50));
        Assert.Equal(0, PlayerPrefs.GetInt("Key_GoldCount", -1));
    }

    [Fact]
    public void LevelsPastTheLastStageWrapRound()
    {
        // With three stages, level 4 builds Stage01 and level 6 builds the bonus stage, so the
        // level picks stage 1 and stage 3 here.
        Play.StartWith(() => PlayerPrefs.SetInt("Key_curLevel", 4));
        Assert.Equal("Stage01(Clone)", RoadMgr.Instance.curRoadClip.name);
        Play.StartWith(() => PlayerPrefs.SetInt("Key_curLevel", 6));
        Assert.Equal("Bonus01(Clone)", RoadMgr.Instance.curRoadClip.name);
    }

    /// <summary>
    /// Gives the child-order indices of the current ring's bricks that carry a coin.
    /// </summary>
    static List<int> CoinBricks()
    {
        return Play.Segment.pillarElementSpawner.GetComponentsInChildren<PlilarElementTrigger>()
            .Select((b, i) => (b, i)).Where(x => x.b.isCoin).Select(x => x.i).ToList();
    }

    [Fact]
    public void RingsPlaceTheirCoinsAndStepByTheirDirection()
    {
        Play.StartWith(() => PlayerPrefs.SetInt("Key_curLevel", 3));
        // At level 3 the coins form two runs of 12, the first at a start from 3 to 5 and the
        // second at start*2+12; start 4, for example, gives 4 to 15 and 20 to 31.
        GameScene.Frames(80);
        List<int> coins = CoinBricks();
        int start = coins[0];
        Assert.InRange(start, 3, 5);
        Assert.Equal(Enumerable.Range(start, 12).Concat(Enumerable.Range(start * 2 + 12, 12)), coins);

        GameScene scene = Play.StartWith(() => PlayerPrefs.SetInt("Key_curLevel", 2));
        GameScene.Frames(40);
        // On the level 2 ring all 36 bricks carry coins; one hit leaves the ring turned to 350
        // degrees, one 10-degree step of the 36.
        Assert.Equal(36, CoinBricks().Count);
        scene.Run("click Start");
        Play.ShootSafely(() => Play.Bricks == 35);
        Assert.Equal(350, Play.Segment.pillarElementSpawner.transform.eulerAngles.z, 1);

        Play.Start();
        GameScene.Frames(40);
        // A fresh start places 3 coins.
        Assert.Equal(3, CoinBricks().Count);
    }

    [Fact]
    public void ObstaclesTurnAtTheirRowsSpeedAndDirectionForever()
    {
        Play.Start();
        SphereCollider obstacle = Play.Segment.obstacleSpawner.GetComponentInChildren<SphereCollider>();
        // The first obstacle starts at 180 degrees, is near 150 after 50 frames, and is near 150
        // again after 600 more frames.
        Assert.Equal(180, GameScene.Angle(obstacle));
        GameScene.Frames(50);
        Assert.InRange(GameScene.Angle(obstacle), 149, 151);
        GameScene.Frames(600);
        Assert.InRange(GameScene.Angle(obstacle), 149, 151);
    }

    [Fact]
    public void EventDictionariesRunEachRegistrationUntilRemoved()
    {
        int runs = 0;
        Action act = () => runs++;
        var events = EventDictionary<int>.Create();
        // Registering the same action twice runs it twice, and each RemoveEvent drops one
        // registration, so the count goes 2, then 3, then stays at 3.
        events.RegistEvent(1, act);
        events.RegistEvent(1, act);
        events.Execute(1);
        Assert.Equal(2, runs);
        events.RemoveEvent(1, act);
        events.Execute(1);
        Assert.Equal(3, runs);
        events.RemoveEvent(1, act);
        events.Execute(1);
        Assert.Equal(3, runs);

        var got = new List<bool>();
        // Only handlers of the executed code run, and a removed handler gets nothing more, so just
        // the first true arrives.
        var withValue = EventDictionary<AdControl.EventCode, bool>.Create();
        withValue.RegistEvent(AdControl.EventCode.revive, got.Add);
        withValue.Execute(AdControl.EventCode.revive, true);
        withValue.Execute(AdControl.EventCode.doubleAward, true);
        withValue.RemoveEvent(AdControl.EventCode.revive, got.Add);
        withValue.Execute(AdControl.EventCode.revive, false);
        Assert.Equal(new[] { true }, got);
    }

    [Fact]
    public void ParamsAnswerOnlyTheGetterOfTheirType()
    {
        // Create chooses by the argument's static type: an int answers GetInt, an int boxed as
        // object or a string throws NotImplementedException, and a sprite comes back as the same
        // instance.
        Assert.Equal(5, Params.Factory.Create(5).GetInt());
        Assert.Throws<NotImplementedException>(() => Params.Factory.Create((object)5).GetInt());
        Assert.Throws<NotImplementedException>(() => Params.Factory.Create("5").GetInt());
        var sprite = new Sprite { name = "s" };
        Assert.Same(sprite, Params.Factory.Create(sprite).GetSprite());
    }

    [Fact]
    public void AndroidAnswersReachTheHandlerOfTheirEventCode()
    {
        Play.Start();
        var got = new List<string>();
        AdControl.Instance.eventDic.RegistEvent(AdControl.EventCode.freeJewelSkin, ok => got.Add("skin " + ok));
        AdControl.Instance.eventDic.RegistEvent(AdControl.EventCode.doubleAward, ok => got.Add("double " + ok));
        // Each answer is code,result: 3,1 reaches freeJewelSkin with true, 4,0 reaches doubleAward
        // with false, and code 9 reaches neither handler.
        AdControl.Instance.AndroidCallBack("3,1");
        AdControl.Instance.AndroidCallBack("4,0");
        AdControl.Instance.AndroidCallBack("9,1");
        Assert.Equal(new[] { "skin True", "double False" }, got);
    }

    [Fact]
    public void TonesPastTheLastClampToIt()
    {
        Play.Start();
        // Tone 20 is clamped to tone_8 and logged before the later tone_3.
        SoundSys.Instance.PlaySoundTone(20);
        SoundSys.Instance.PlaySoundTone(2);
        string log = Play.Log.ToString();
        Assert.True(log.IndexOf("sound: tone_8") < log.IndexOf("sound: tone_3"));
    }

    [Fact]
    public void SliderColoursBlendAlongTheValue()
    {
        GameScene scene = Play.Start();
        scene.Run("click Start");
        SliderColors colors = Play.Find("Power").GetComponent<SliderColors>();
        // Values 0, 0.75 and 1 give red, an even blend of yellow and green, and green.
        colors.OnValueChanged(0);
        Assert.Equal(Color.red, colors.target.color);
        colors.OnValueChanged(0.75f);
        Assert.Equal(Color.Lerp(Color.yellow, Color.green, 0.5f), colors.target.color);
        colors.OnValueChanged(1);
        Assert.Equal(Color.green, colors.target.color);
    }
}
