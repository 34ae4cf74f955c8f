// The host's part of the engine: runs frames with the typed commands' input and prints the screen.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public partial class GameScene
{
    /// <summary>
    /// Printed by the host at start and after any command that Run rejects; each form here matches
    /// a case in Run, and a trailing N is read from the last word.
    /// </summary>
    public const string Help = "commands: click NAME [N] | key KEY | hold N | wait N | ad ID,RESULT | screen | quit";

    /// <summary>Runs frames until loading has ended and the start scene has had its first frame.</summary>
    public void Start()
    {
        // Loading is over once sceneStart is active; frame 100 caps the wait so a load that never
        // activates it cannot hang the host.
        while (!sceneStart.activeSelf && Engine.frameCount < 100)
        {
            Frames(1);
        }
        Frames(1);
    }

    /// <summary>
    /// Keys count as pressed only on the first of the n frames, while the mouse stays held on every
    /// one; a quit request stops early, and input is cleared afterwards so later frames see nothing
    /// pressed.
    /// </summary>
    public static void Frames(int n, bool mouse = false, params KeyCode[] keys)
    {
        for (int i = 0; i < n && !Engine.quitRequested; i++)
        {
            Input.SetFrame(i == 0 ? keys : null, mouse);
            Engine.Step();
        }
        Input.SetFrame(null, false);
    }

    /// <summary>Carries out one typed command; false when it is not understood.</summary>
    public bool Run(string line)
    {
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return true;
        }
        // N is the last word when it parses as an int, else 1: "click Next 2" gives 2, and "click
        // Next" gives 1 because "Next" does not parse.
        int number = words.Length > 1 && int.TryParse(words[^1], out int n) ? n : 1;
        switch (words[0].ToLowerInvariant())
        {
            case "click":
                return words.Length > 1 && Click(words[1], number);
            case "key":
                if (words.Length < 2 || !Enum.TryParse(words[1], true, out KeyCode key))
                {
                    return false;
                }
                // Two frames: the key is down in the first and up in the second, because Frames
                // passes keys only at i == 0.
                Frames(2, false, key);
                return true;
            case "hold":
                // The mouse is held for N frames, then one frame with it up ends the press.
                Frames(number, true);
                Frames(1);
                return true;
            case "wait":
                Frames(number);
                return true;
            case "ad":
                // The argument is the second word as typed, or an empty string when missing, so it
                // cannot contain spaces; one frame then runs.
                AdControl.Instance.AndroidCallBack(words.Length > 1 ? words[1] : "");
                Frames(1);
                return true;
            case "screen":
                // Does nothing here; the host prints the screen after every command anyway.
                return true;
            case "quit":
                Engine.quitRequested = true;
                return true;
        }
        return false;
    }

    static IEnumerable<GameObject> Buttons()
    {
        // A button is any object active in the hierarchy that has a Button or any
        // IPointerClickHandler, taken in Engine.objects order.
        return Engine.objects.Where(g => g.activeInHierarchy && (g.GetComponent<Button>() != null || g.GetComponents<IPointerClickHandler>().Length > 0));
    }

    /// <summary>Clicks the n-th visible button of that name, as a touch on it would.</summary>
    public bool Click(string name, int n = 1)
    {
        // Copies made by Instantiate carry the "(Clone)" suffix, so both names match; Skip(n - 1)
        // picks the n-th match, and an n of 0 or less gives the first.
        GameObject go = Buttons().Where(g => g.name == name || g.name == name + "(Clone)").Skip(n - 1).FirstOrDefault();
        if (go == null)
        {
            Engine.Log("no visible button " + name);
            return false;
        }
        // An object with both a Button and click handlers gets both calls; one frame afterwards
        // lets the click take effect.
        go.GetComponent<Button>()?.onClick.Invoke();
        foreach (IPointerClickHandler handler in go.GetComponents<IPointerClickHandler>())
        {
            handler.OnPointerClick(new PointerEventData());
        }
        Frames(1);
        return true;
    }

    /// <summary>What a player sees: the road ahead, then each visible window and panel with its texts and buttons.</summary>
    public string Screen()
    {
        var sb = new StringBuilder();
        sb.AppendLine("---- frame " + Engine.frameCount + " ----");
        // The road line appears only once RoadMgr has its segments and the start scene is active.
        if (RoadMgr.Instance != null && RoadMgr.Instance.roadItems != null && sceneStart.activeSelf)
        {
            int index = RoadMgr.Instance.GetCurRoadItemIndex();
            RoadItem item = RoadMgr.Instance.roadItems[index];
            // The count is shown against 36, the slot count RoadPrefab gives each ring.
            int bricks = item.pillarElementSpawner.GetComponentsInChildren<PlilarElementTrigger>().Length;
            IEnumerable<string> angles = item.obstacleSpawner.GetComponentsInChildren<obstacleTrigger>()
                .Select(o => Angle(o.GetComponent<SphereCollider>()) + "°");
            sb.AppendLine("road: level " + SceneControl.Instance.CurLevel + ", segment " + (index + 1) + "/" + RoadMgr.Instance.roadItems.Count
                + ", ring " + bricks + "/36 bricks, obstacles at [" + string.Join(", ", angles) + "] from the line of fire"
                + ", sky " + EnvironmentSetting.Instance.skyBox.material?.name);
        }
        Print(canvas.transform, 0, sb);
        return sb.ToString();
    }

    /// <summary>Angle of a collider round the ring from the top, where the car's shells fly.</summary>
    public static int Angle(SphereCollider c)
    {
        // Uses the collider's world center relative to its parent's position, ignoring depth;
        // Atan2(x, y) measures from the top toward +x: (0, 3) gives 0, (3, 0) gives 90, and (-3,
        // 0) gives -90, which the modulo turns into 270.
        Vector3 p = c.transform.TransformPoint(c.center) - c.transform.parent.position;
        int a = (int)Math.Round(Math.Atan2(p.x, p.y) * 180 / Math.PI);
        return (a + 360) % 360;
    }

    static void Print(Transform t, int depth, StringBuilder sb)
    {
        GameObject go = t.gameObject;
        // An inactive object hides its whole subtree, so its children are not visited.
        if (!go.activeInHierarchy)
        {
            return;
        }
        var parts = new List<string>();
        foreach (Text text in go.GetComponents<Text>())
        {
            parts.Add("\"" + text.text + "\"");
        }
        foreach (Image image in go.GetComponents<Image>())
        {
            if (image.sprite != null)
            {
                // A partly filled image shows its fill as a percent: 0.25 prints " 25%".
                parts.Add("<" + image.sprite.name + (image.fillAmount < 1 ? string.Format(" {0:0%}", image.fillAmount) : "") + ">");
            }
        }
        if (go.GetComponent<Button>() != null || go.GetComponents<IPointerClickHandler>().Length > 0)
        {
            parts.Add("[button]");
        }
        // Windows and objects named ...Panel print even with nothing to show; other empty objects
        // are left out, and their children keep the same indentation.
        bool window = (go.GetComponent<AbstractUIWindow>() != null && go.GetComponent<UIWindowMount>() == null) || go.name.EndsWith("Panel");
        if (parts.Count > 0 || window)
        {
            sb.AppendLine(new string(' ', depth * 2) + go.name + (parts.Count > 0 ? ": " + string.Join(" ", parts) : ""));
            depth++;
        }
        for (int i = 0; i < t.childCount; i++)
        {
            Print(t.GetChild(i), depth, sb);
        }
    }
}
