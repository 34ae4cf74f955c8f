// The host's scene: the canvas with its windows, panels, dialogs and tips, wired as the editor would.
using UnityEngine;
using UnityEngine.UI;

public partial class GameScene
{
    /// <summary>
    /// Created active unless told otherwise; dialogs, tips, the play window and its panels start
    /// switched off.
    /// </summary>
    static GameObject Panel(string name, Transform parent, bool active = true)
    {
        GameObject go = Obj(name, parent, typeof(RectTransform));
        go.SetActive(active);
        return go;
    }

    /// <summary>The main window; also kept as the prefab that UIWindowMount creates it from.</summary>
    static MainWindow MainWindowUI(Transform parent)
    {
        GameObject go = Panel("MainWindow", parent);
        // NewUIWindow.Create mounts copies of this object under the id set here.
        go.AddComponent<NewUIWindow>().window = UIWindowID.Main;
        MainWindow w = go.AddComponent<MainWindow>();
        Transform t = go.transform;
        // _levelText is a private field, so it is set by reflection; the name must match
        // MainWindow's field or GetField returns null.
        typeof(MainWindow).GetField("_levelText", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
            .SetValue(w, Label("Level", t));
        w._jewelText = Label("Jewel", t);
        w.openSprite = Named<Sprite>("sound_on");
        w.closeSprite = Named<Sprite>("sound_off");
        GameObject voice = Btn("Voice", t, w.Btn_OnVoiceControlClick);
        // The Image sits on the Voice button object itself.
        w._voiceImage = voice.AddComponent<Image>();
        w._freeJewelGo = Btn("FreeJewel", t, w.Btn_OnFreeJewelClick);
        Btn("Start", t, w.Btn_OnStartGameClick);
        Btn("Skin", t, w.Btn_OnSkinDlgClick);
        return w;
    }

    void BuildUI(Transform root)
    {
        canvas = Panel("Canvas", root);
        Transform c = canvas.transform;
        // UIMgr sits on the canvas and gets its window, dialog and tip lists below.
        UIMgr ui = canvas.AddComponent<UIMgr>();

        MainWindow main = MainWindowUI(c);
        PlayWindow play = PlayWindowUI(c);
        // Main comes first and play second in uiWindows; the mount panel follows them under the
        // canvas.
        ui.uiWindows = new[] { main.GetComponent<NewUIWindow>(), play.GetComponent<NewUIWindow>() };
        Panel("UIWindowMount", c).AddComponent<UIWindowMount>();

        // skin dialog
        GameObject skinGo = Panel("SkinDlg", c, false);
        NewUIDlg skinDlg = skinGo.AddComponent<NewUIDlg>();
        skinDlg.dlg = UIDlgId.SkinDlag;
        SkinDlg skins = skinGo.AddComponent<SkinDlg>();
        skins._jewelText = Label("Jewel", skinGo.transform);
        Btn("Close", skinGo.transform, skins.Btn_OnExitClick);
        SkinGroup group = Panel("Group", skinGo.transform).AddComponent<SkinGroup>();
        // The skin item template lives under the prefab holder, not inside the dialog.
        group.itemPrefab = SkinItemPrefab();

        // exit dialog
        GameObject exitGo = Panel("ExitGameDlg", c, false);
        NewUIDlg exitDlg = exitGo.AddComponent<NewUIDlg>();
        exitDlg.dlg = UIDlgId.ExitGame;
        ExitGameDlg exit = exitGo.AddComponent<ExitGameDlg>();
        Label("Text", exitGo.transform, "确定退出游戏吗？");
        Btn("Sure", exitGo.transform, exit.Btn_OnSureClick);
        Btn("Cancel", exitGo.transform, exit.Btn_OnCanelClick);
        // The Quit object is a child of the main window, and its UIButtonActivate points at the
        // exit dialog.
        UIButtonActivate quit = Obj("Quit", main.transform, typeof(RectTransform)).AddComponent<UIButtonActivate>();
        quit.target = exitGo;
        // Dialogs are listed as skin then exit, and the tips below as buy, jewel, then free jewel.
        ui.uiDlgs = new[] { skinDlg, exitDlg };

        // tips
        GameObject buyGo = Panel("BuyTip", c, false);
        NewUITip buyTip = buyGo.AddComponent<NewUITip>();
        buyTip.tip = UITipId.buy;
        TipPanel buy = buyGo.AddComponent<TipPanel>();
        Label("Text", buyGo.transform, "购买成功！");
        buy.skinSprite = Picture("Skin", buyGo.transform);
        Btn("OK", buyGo.transform, buy.HandleOnClick);
        // The free jewel tip starts with empty text.
        ui.uiTips = new[] { buyTip, MessageTipUI(c, "JewelTip", UITipId.jewel, "钻石不足！"), MessageTipUI(c, "FreeJewelTip", UITipId.freeJewel, "") };
    }

    static NewUITip MessageTipUI(Transform parent, string name, UITipId id, string text)
    {
        GameObject go = Panel(name, parent, false);
        NewUITip tip = go.AddComponent<NewUITip>();
        tip.tip = id;
        MessageTip message = go.AddComponent<MessageTip>();
        // The tip's message label goes into the _jewelText field.
        message._jewelText = Label("Text", go.transform, text);
        Btn("OK", go.transform, message.HandleOnClick);
        return tip;
    }

    GameObject SkinItemPrefab()
    {
        GameObject go = Obj("SkinItem", prefabs, typeof(RectTransform));
        SkinItem item = go.AddComponent<SkinItem>();
        // The whole item is one button that calls ClickSelect, with its state image on the same
        // object.
        go.AddComponent<Button>().onClick.AddPersistentListener(item.ClickSelect);
        item.stateImage = go.AddComponent<Image>();
        item.normolSp = Named<Sprite>("cell_normal");
        item.slectSp = Named<Sprite>("cell_selected");
        item.skinIcon = Picture("Icon", go.transform);
        item.selectImage = Picture("Select", go.transform, "selected").gameObject;
        item.priceGo = Panel("Price", go.transform);
        item.price = Label("PriceText", item.priceGo.transform);
        item.mask = Picture("Mask", go.transform, "locked").gameObject;
        // The Video button is a child of the lock mask, so it counts as a visible button only
        // while the mask is active.
        Btn("Video", item.mask.transform, item.SkinVideoCallBack);
        return go;
    }

    PlayWindow PlayWindowUI(Transform parent)
    {
        // Starts inactive, unlike the main window.
        GameObject go = Panel("PlayWindow", parent, false);
        go.AddComponent<NewUIWindow>().window = UIWindowID.Playing;
        PlayWindow w = go.AddComponent<PlayWindow>();
        Transform t = go.transform;
        w._curScore = Label("Score", t);
        w._levelText = Label("Level", t);
        w._jewelText = Label("Jewel", t);

        w.barGo = Panel("Bar", t);
        BarGroup bar = w.barGo.AddComponent<BarGroup>();
        // The level marker template sits under the prefab holder with its Pass picture child.
        bar.levelItemGo = Obj("LevelItem", prefabs, typeof(RectTransform));
        bar.levelItemGo.AddComponent<LevelItem>().passImageGo = Picture("Pass", bar.levelItemGo.transform, "passed").gameObject;

        w.shellGo = Panel("Shell", t);
        w.shellNumText = Label("ShellNum", w.shellGo.transform);
        w.effetPartent = Panel("Effects", t);
        GameObject jewel = Obj("JewelEffect", prefabs, typeof(RectTransform));
        jewel.AddComponent<Image>().sprite = Named<Sprite>("jewel");
        // Jewel effect template: each copy carries Autodestruct with MaximumPeriod 1.
        jewel.AddComponent<Autodestruct>().MaximumPeriod = 1;
        w.effetPartent.AddComponent<CreateJewelEffects>().jewelEffectPrefab = jewel;

        GameObject power = Panel("Power", t);
        Slider slider = power.AddComponent<Slider>();
        // The power bar starts full, and SliderColors colors its Fill picture.
        slider.value = 1;
        power.AddComponent<SliderColors>().target = Picture("Fill", power.transform, "bar");

        // The pass, result and revive panels start hidden; their names end in Panel, so Print
        // lists them as windows once shown.
        w.passGo = Panel("PassPanel", t, false);
        Label("Title", w.passGo.transform, "通关！");
        Btn("Next", w.passGo.transform, w.Btn_OnNextLevelClick);

        w.resultGo = Panel("ResultPanel", t, false);
        ResultPanel result = w.resultGo.AddComponent<ResultPanel>();
        Transform r = w.resultGo.transform;
        result._curScore = Label("Score", r);
        result._heighestScore = Label("Best", r);
        result._awardGo = Panel("Award", r);
        result._awardText = Label("AwardText", result._awardGo.transform);
        result._doubleButtonGo = Btn("Double", r, result.Btn_OnDoubleAwardClick);
        Btn("Restart", r, w.Btn_OnRestsrtClick);
        Btn("Home", r, w.Btn_OnReturnMainWindowClick);

        w.reviveGo = Panel("RevivePanel", t, false);
        RevivelPanel revive = w.reviveGo.AddComponent<RevivelPanel>();
        // The revive panel holds the result panel, and its Continue button calls ShowRestartPanel.
        revive.restartGamePanel = w.resultGo;
        Image countImage = Picture("Countdown", w.reviveGo.transform);
        CountDonw count = countImage.gameObject.AddComponent<CountDonw>();
        count._sprite1 = Named<Sprite>("revive_1");
        count._sprite2 = Named<Sprite>("revive_2");
        // The countdown links back to the revive panel and draws its progress on the ring Fill
        // picture.
        count.revivePanel = revive;
        count.image = Picture("Fill", countImage.transform, "ring");
        Btn("Revive", w.reviveGo.transform, w.Btn_OnReviveClick);
        revive.continueBtn = Btn("Continue", w.reviveGo.transform, revive.ShowRestartPanel);
        return w;
    }
}
