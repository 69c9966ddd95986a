// The engine's part, not the game: builds the scene that the game's Unity scene file would hold,
// starts it as the engine does (Awake, then Start), turns typed taps into clicks and prints the
// screen. The start (Program.cs) and the tests use it alike.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class Scene
{
    /// <summary>
    /// Every component made by Add, in the order made. Call sends Awake and Start through this list
    /// in that order, so Game gets each message before any panel does. Prefabs and the clones made
    /// from them are not in it and get neither message.
    /// </summary>
    readonly List<Component> components = new List<Component>();
    /// <summary>
    /// The named buttons, found by their GameObject name in Targets. Pass buttons are not here,
    /// since they are read as the children of passList.
    /// </summary>
    readonly List<Button> buttons = new List<Button>();
    readonly Transform passList;
    /// <summary>
    /// The BgGrid's transform. Targets and Board take the wheels from its direct children, and
    /// Board takes the board tiles from them too.
    /// </summary>
    readonly Transform board;
    /// <summary>
    /// The Demo node handed to BgGrid as demoNode. Board reads the target pattern from the tiles
    /// among its direct children.
    /// </summary>
    readonly Transform target;
    // Topmost first: help over result over the screens.
    readonly MonoBehaviour[] panels;

    public Scene()
    {
        Canvas canvas = Add<Canvas>("Canvas", null);
        // Prefabs are bare GameObjects made outside Add. They hang under no panel, so no tap
        // reaches them, and they get no Awake or Start. Each carries what the game fetches from
        // its clones, such as the AudioSource that RotateNode.TouchCellEvent plays.
        BgGridCell cellPrefab = new GameObject("Cell").AddComponent<BgGridCell>();
        cellPrefab.gameObject.AddComponent<Image>();
        RotateNode wheelPrefab = new GameObject("Wheel").AddComponent<RotateNode>();
        wheelPrefab.gameObject.AddComponent<AudioSource>();
        Button passPrefab = new GameObject("Pass").AddComponent<Button>();

        Game game = Add<Game>("Game", null);
        MustSeeAds mustads = Add<MustSeeAds>("MustSeeAds", canvas.transform);

        MainUI mainUI = Add<MainUI>("MainUI", canvas.transform);
        AddButton("begin", mainUI, mainUI.Begin);

        SelPassUI selPassUI = Add<SelPassUI>("SelPassUI", canvas.transform);
        passList = Add<RectTransform>("Content", selPassUI.transform);
        // SelPassUI.Init clones this prefab into content once per level. Those clones, not the
        // prefab, become the pass N targets.
        Set(selPassUI, "passBtnPrefab", passPrefab);
        Set(selPassUI, "content", passList);
        AddButton("back", selPassUI, selPassUI.BackClick);

        PlayUI playUI = Add<PlayUI>("PlayUI", canvas.transform);
        BgGrid bgGrid = Add<BgGrid>("BgGrid", playUI.transform);
        board = bgGrid.transform;
        target = Add<RectTransform>("Demo", playUI.transform);
        Set(bgGrid, "cellPrefab", cellPrefab);
        Set(bgGrid, "rotateNodePrefab", wheelPrefab);
        Set(bgGrid, "canvas", canvas);
        Set(bgGrid, "demoNode", target);
        Set(playUI, "bgGrid", bgGrid);
        AddButton("back", playUI, playUI.BackClick);
        AddButton("help", playUI, playUI.HelpClick);
        // The reward, hint and reset buttons are both tap targets and Game's fields. Whatever Game
        // does to them, such as hiding or locking them, is what Targets and Tap see.
        Set(game, "rewardBtn", AddButton("reward", playUI, game.RewardEvent));
        Set(game, "answerNextbtn", AddButton("hint", playUI, game.Answernext));
        Set(game, "resetAnswerbtn", AddButton("reset", playUI, game.ResetAnswerEvent));

        ResultUI resultUI = Add<ResultUI>("ResultUI", canvas.transform);
        AddButton("next", resultUI, resultUI.NextClick);
        AddButton("back", resultUI, resultUI.BackClick);

        HelpUI helpUI = Add<HelpUI>("HelpUI", canvas.transform);
        AddButton("close", helpUI, helpUI.CloseClick);

        Set(game, "mainUI", mainUI);
        Set(game, "playUI", playUI);
        Set(game, "selPassUI", selPassUI);
        Set(game, "resultUI", resultUI);
        Set(game, "helpUI", helpUI);
        Set(game, "mustads", mustads);
        panels = new MonoBehaviour[] { helpUI, resultUI, playUI, selPassUI, mainUI };

        // Every field is set before this, as a loaded scene file has them before Awake. Every
        // component gets Awake before any component gets Start.
        Call("Awake");
        Call("Start");
    }

    T Add<T>(string name, Transform parent) where T : Component
    {
        GameObject item = new GameObject(name);
        item.transform.parent = parent;
        // A new GameObject already has its RectTransform, so Add<RectTransform> returns that one
        // rather than adding a second. For other types the component is added.
        T component = item.GetComponent<T>() ?? item.AddComponent<T>();
        components.Add(component);
        return component;
    }

    Button AddButton(string name, Component panel, Action click)
    {
        Button button = Add<Button>(name, panel.transform);
        // The lambda turns the Action into the UnityAction that onClick takes. The name given here
        // is the tap name, so different panels can each have a button of the same name, such as
        // back.
        button.onClick.AddListener(() => click());
        buttons.Add(button);
        return button;
    }

    /// <summary>
    /// A serialized field, set as the scene file sets it.
    /// </summary>
    static void Set(Component component, string field, object value)
    {
        // Instance fields of any access are found, but private fields declared on a base type are
        // not. A name that matches no field gives null from GetField, and so a
        // NullReferenceException here while the scene is built.
        component.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(component, value);
    }

    void Call(string message)
    {
        foreach (Component component in components)
        {
            // Private methods are found too, as the engine finds Awake and Start. Components with
            // no such method, such as the transforms, are skipped.
            MethodInfo method = component.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(component, null);
        }
    }

    static IEnumerable<T> Children<T>(Transform parent)
    {
        // Only direct children are read, in the order they were parented. A child without a T is
        // dropped, so the pass list and the board can hold other objects.
        return Enumerable.Range(0, parent.childCount).Select(i => parent.GetChild(i).GetComponent<T>()).Where(c => c != null);
    }

    MonoBehaviour TopPanel()
    {
        // Panels are checked in the panels order, so a shown overlay wins over the screen under it
        // even while that screen stays active. With no panel shown, First throws
        // InvalidOperationException.
        return panels.First(panel => panel.gameObject.activeInHierarchy);
    }

    /// <summary>
    /// What a tap can reach, as the engine's raycast would: the shown buttons and wheels of the
    /// topmost panel shown, by the name typed for them.
    /// </summary>
    Dictionary<string, Component> Targets()
    {
        Transform top = TopPanel().transform;
        // There are three kinds of name. A pass button is pass N by its 1-based position under
        // passList, a wheel is wheel N by its rotateIndex, and a named button goes by its
        // GameObject name.
        IEnumerable<KeyValuePair<string, Component>> all = Children<Button>(passList)
            .Select((pass, i) => KeyValuePair.Create("pass " + (i + 1), (Component)pass))
            .Concat(Children<RotateNode>(board).Select(wheel => KeyValuePair.Create("wheel " + wheel.rotateIndex, (Component)wheel)))
            .Concat(buttons.Select(button => KeyValuePair.Create(button.name, (Component)button)));
        Dictionary<string, Component> targets = new Dictionary<string, Component>();
        foreach (KeyValuePair<string, Component> item in all)
        {
            // Only what is active in the hierarchy and under the top panel stays. With HelpUI over
            // PlayUI, only close is reachable and no wheel is. TryAdd keeps the first entry of a
            // repeated name, in the order passes, wheels, buttons.
            if (item.Value.gameObject.activeInHierarchy && Under(item.Value.transform, top))
            {
                targets.TryAdd(item.Key, item.Value);
            }
        }
        return targets;
    }

    static bool Under(Transform item, Transform top)
    {
        // Walks up the parents. Reaching the root's null parent without meeting top gives false.
        return item != null && (item == top || Under(item.parent, top));
    }

    /// <summary>
    /// Clicks what the tap names. Returns why nothing happened, or null.
    /// </summary>
    public string Tap(string tap)
    {
        Component hit;
        if (!Targets().TryGetValue(tap, out hit))
        {
            return "nothing is there to tap: " + tap;
        }
        // Targets holds only buttons and wheels, so a hit that is not a Button is a RotateNode. A
        // wheel is turned directly, with no lock check. A locked button returns a message and its
        // listeners do not run.
        Button button = hit as Button;
        if (button == null)
        {
            ((RotateNode)hit).TouchCellEvent();
        }
        else if (!button.interactable)
        {
            return tap + " is locked";
        }
        else
        {
            button.onClick.Invoke();
        }
        return null;
    }

    public string Screen()
    {
        StringBuilder screen = new StringBuilder();
        MonoBehaviour top = TopPanel();
        // The header follows the top panel. The last branch is HelpUI, the only panel left.
        if (top is MainUI)
        {
            screen.AppendLine("[title]");
        }
        else if (top is SelPassUI)
        {
            List<Button> passes = Children<Button>(passList).ToList();
            int open = passes.Count(pass => pass.interactable);
            // Button i sits at y = -(i-1)*cellHeight (150 unless set), and UpdateScrollCells(true)
            // moves the list to (saved-1)*cellHeight. The first button whose summed y is at or
            // below 0 is therefore the saved level: with 3 saved, button 3 sums to 0. If no button
            // qualifies, FindIndex gives -1 and first is 0.
            int first = passes.FindIndex(pass => pass.transform.localPosition.y + passList.localPosition.y <= 0) + 1;
            // With 3 of 456 levels open this reads open: 1-3, locked: 4-456. When every level is
            // open, locked reads none.
            screen.AppendLine("[level select] open: 1-" + open + ", locked: " + (open < passes.Count ? (open + 1) + "-" + passes.Count : "none"));
            screen.AppendLine("the list shows level " + first + " at its top");
        }
        else if (top is PlayUI)
        {
            screen.AppendLine("[play] level " + Game.Instance.PassId);
            Board(screen);
        }
        else if (top is ResultUI)
        {
            screen.AppendLine("[result] level " + Game.Instance.PassId + " cleared");
        }
        else
        {
            screen.AppendLine("[help]");
        }
        // Numbered names collapse to pass N and wheel N, and Distinct keeps the first of each in
        // Targets order. On the play screen before the reward, this gives wheel N, back, help,
        // reward.
        IEnumerable<string> taps = Targets().Keys.Select(name => name.StartsWith("pass ") ? "pass N" : name.StartsWith("wheel ") ? "wheel N" : name);
        screen.Append("taps: " + string.Join(", ", taps.Distinct()));
        return screen.ToString();
    }

    /// <summary>
    /// The target and the board, wheel by wheel in the board's rows: each wheel's six tile types
    /// (BgGridCell.CellType) in turning order; * marks a board wheel that differs from the target.
    /// </summary>
    void Board(StringBuilder screen)
    {
        // ToDictionary throws when two tiles share one CellKey. The lookups below throw if a wheel
        // names a key that has no tile.
        Dictionary<int, int> targetTypes = Children<BgGridCell>(target).ToDictionary(cell => cell.CellKey, cell => cell.CellType);
        Dictionary<int, int> boardTypes = Children<BgGridCell>(board).ToDictionary(cell => cell.CellKey, cell => cell.CellType);
        List<RotateNode> wheels = Children<RotateNode>(board).ToList();
        foreach (Dictionary<int, int> types in new[] { targetTypes, boardTypes })
        {
            screen.AppendLine(types == targetTypes ? "target:" : "board (* differs from the target):");
            int index = 0;
            // Rows of 3, 4, 5, 4 and 3 wheels take the first 19 children in order, so the wheels
            // must be parented row by row, and fewer than 19 makes GetRange throw. Each row is
            // indented six spaces for every wheel it has fewer than five: 12 spaces for a row of
            // 3.
            foreach (int count in new[] { 3, 4, 5, 4, 3 })
            {
                screen.Append(new string(' ', (5 - count) * 6));
                foreach (RotateNode wheel in wheels.GetRange(index, count))
                {
                    string tiles = string.Concat(wheel.childKey.Select(key => types[key]));
                    // Both strings follow childKey order, so a wheel whose tiles match the target
                    // only up to a turn still gets a star. In the target pass every wheel is
                    // compared with itself, so none is starred.
                    string goal = string.Concat(wheel.childKey.Select(key => targetTypes[key]));
                    screen.Append((tiles == goal ? " " : "*") + wheel.rotateIndex.ToString().PadLeft(2) + ":" + tiles + "  ");
                }
                screen.AppendLine();
                index += count;
            }
        }
    }
}
