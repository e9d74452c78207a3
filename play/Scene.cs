// The host's part that Unity plays: the scene built in code, the frames, and typed clicks.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Builds the menu tree by reflection, runs Start and Update over the active objects frame by
/// frame, and turns text commands into clicks, typing, mouse and scroll input.
/// </summary>
public class Scene
{
    /// <summary>
    /// Maps button field names to the text put on their "label" child, so that Click can find a
    /// button by its visible text; the trainButton field, for example, is clicked by "click Train".
    /// </summary>
    static readonly Dictionary<string, string> labels = new Dictionary<string, string> {
        ["trainingRoomNewButton"] = "New", ["trainingRoomImportButton"] = "Import", ["trainingRoomSaveButton"] = "Save",
        ["trainButton"] = "Train", ["editButton"] = "Edit", ["challengeButton"] = "Challenge", ["backButton"] = "Back",
        ["closeButton"] = "Close", ["speciesListShowButton"] = "Species list", ["trainingRoomSaveStateButton"] = "Save state",
        ["speciesStatsShowButton"] = "Species stats", ["botBreedingPanelShowButton"] = "Breeding",
        ["trainingRoomSettingsButton"] = "Settings", ["trainingRoomResultsButton"] = "Results", ["exitButton"] = "Exit",
    };
    public GameObject canvas;
    public GameManager gameManager;
    /// <summary>
    /// This inactive root holds the prefab templates. ActiveObjects leaves it out, so templates
    /// never get Start or Update.
    /// </summary>
    readonly GameObject assets;
    /// <summary>
    /// Keyed by field name or by an entry kind; Fill reads it when it sets prefab fields.
    /// </summary>
    readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
    /// <summary>
    /// Start has run for these behaviours; the HashSet makes each Start run once only.
    /// </summary>
    readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
    /// <summary>
    /// The object that got the last pointer enter, so that a later move to another object first
    /// sends it an exit.
    /// </summary>
    GameObject pointerOver;

    public Scene()
    {
        // Emptying the global object list keeps objects from an earlier Scene out of this one's
        // traversal.
        GameObject.all.Clear();
        assets = new GameObject("Assets");
        assets.SetActive(false);
        prefabs["trainingRoomListEntry"] = Prefab("TrainingRoomSingleButton", typeof(TrainingRoomSingleButton), typeof(Button));
        prefabs["speciesEntry"] = Prefab("SpeciesEntry", typeof(Button));
        prefabs["botEntry"] = Prefab("BotSingleButton", typeof(BotSingleButton), typeof(Button));
        // Unlike the button prefabs, the stats text template carries its Text on itself and has no
        // label child.
        prefabs["statsTextPrefab"] = Child(assets.transform, "StatsText");
        prefabs["statsTextPrefab"].AddComponent<Text>();
        prefabs["tileMultiSelectScrollViewTogglePrefab"] = Prefab("TileToggle", typeof(Toggle));

        // GameManager is a child of the canvas, so "show", which starts at the canvas, prints the
        // whole menu tree.
        canvas = new GameObject("Canvas");
        var main = new GameObject("GameManager");
        main.transform.SetParent(canvas.transform);
        gameManager = main.AddComponent<GameManager>();
        gameManager.menuManager = main.AddComponent<MenuManager>();
        gameManager.cameraManager = main.AddComponent<CameraManager>();
        gameManager.prefabManager = main.AddComponent<PrefabManager>();
        // These names match TileObject's FLOOR, WALL and LAVA constants.
        foreach (var tile in new[] { "Floor1", "OuterWall1", "LavaTile" }) {
            gameManager.prefabManager.tiles.Add(Child(assets.transform, tile));
        }
        var menu = gameManager.menuManager;
        Fill(menu);
        // Under the main menu panel, the room list is only active while the main menu is.
        menu.trainingRoomListPanel.transform.SetParent(menu.mainMenuPanel.transform);
        var stats = menu.speciesStatsPanel;
        // Fill makes GameObject fields as bare children, so this list view is added and then
        // filled by hand.
        Fill(stats.speciesObjectListSelect.AddComponent<SpeciesListSelectScrollView>());
        ((RectTransform)stats.statDisplayBoard.transform).rect = new Rect(0, 0, 400, 200);
        // Everything starts hidden except the main menu and its room list.
        menu.HideAllMenues();
    }

    /// <summary>
    /// Each button prefab gets a "label" child with Text, which list entries write through
    /// GetComponentInChildren&lt;Text&gt;.
    /// </summary>
    GameObject Prefab(string name, params Type[] components)
    {
        var prefab = Child(assets.transform, name);
        foreach (var type in components) {
            prefab.AddComponent(type);
        }
        Child(prefab.transform, "label").AddComponent<Text>();
        return prefab;
    }

    static GameObject Child(Transform parent, string name)
    {
        var child = new GameObject(name);
        // Passing false keeps the child's local transform unchanged when it is parented.
        child.transform.SetParent(parent, false);
        return child;
    }

    /// <summary>
    /// Fills each empty UI field with a child named after the field, and each prefab field with its prefab.
    /// The stats panel's cursor and labels are left to the code, which makes them.
    /// </summary>
    public void Fill(Component owner)
    {
        // Only public instance fields are built; private and protected ones keep their
        // initializers.
        foreach (var field in owner.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)) {
            // Fields that already have a value are skipped, which keeps initialized lists and
            // events. The stats panel's Text and LineRenderer fields stay null.
            if (field.GetValue(owner) is not null || owner is SpeciesStatsPanel && (field.FieldType == typeof(Text) || field.FieldType == typeof(LineRenderer))) {
                continue;
            }
            // The owner's type picks the prefab: TrainingRoomListPanel gets the room entry,
            // BotListScrollView the bot entry, and any other owner, such as
            // SpeciesListSelectScrollView, the species entry.
            if (field.Name == "prefab") {
                field.SetValue(owner, prefabs[owner is TrainingRoomListPanel ? "trainingRoomListEntry" : owner is BotListScrollView ? "botEntry" : "speciesEntry"]);
            }
            else if (field.Name.EndsWith("Prefab")) {
                // A "...Prefab" field with no registered template is set to null.
                field.SetValue(owner, prefabs.GetValueOrDefault(field.Name));
            }
            else if (field.FieldType == typeof(GameObject)) {
                field.SetValue(owner, Child(owner.transform, field.Name));
            }
            else if (field.FieldType == typeof(Transform)) {
                field.SetValue(owner, Child(owner.transform, field.Name).transform);
            }
            else if (typeof(Component).IsAssignableFrom(field.FieldType)) {
                // The label goes on before the component, so a Button finds its Text child.
                // Filling the new component recursively builds nested panels and their own
                // children.
                var child = Child(owner.transform, field.Name);
                if (labels.ContainsKey(field.Name)) {
                    Child(child.transform, "label").AddComponent<Text>().text = labels[field.Name];
                }
                var component = child.AddComponent(field.FieldType);
                field.SetValue(owner, component);
                Fill(component);
            }
        }
    }

    /// <summary>
    /// Walks the tree depth first, parents before children. An inactive object prunes its whole
    /// subtree.
    /// </summary>
    IEnumerable<GameObject> Under(GameObject root)
    {
        if (!root.activeSelf) {
            yield break;
        }
        yield return root;
        foreach (Transform child in root.transform) {
            foreach (var obj in Under(child.gameObject)) {
                yield return obj;
            }
        }
    }

    /// <summary>
    /// Starts from every root except the asset holder, giving all objects active in the hierarchy.
    /// </summary>
    List<GameObject> ActiveObjects() => GameObject.all.Where(o => o.transform.parent == null && o != assets).SelectMany(Under).ToList();

    /// <summary>
    /// Returns a list rather than a lazy query, so behaviours that are added or deactivated during
    /// Start or Update do not disturb the loop.
    /// </summary>
    IEnumerable<T> Active<T>() => ActiveObjects().SelectMany(o => o.GetComponents<T>()).ToList();

    /// <summary>
    /// Finds public or private parameterless methods. A behaviour without the method is skipped
    /// through the null-conditional call.
    /// </summary>
    static void Call(object target, string method) =>
        target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(target, null);

    /// <summary>
    /// A behaviour gets Start the first time it is seen active; an inactive one waits until it
    /// becomes active.
    /// </summary>
    void RunStarts()
    {
        foreach (var behaviour in Active<MonoBehaviour>()) {
            if (started.Add(behaviour)) {
                Call(behaviour, "Start");
            }
        }
    }

    /// <summary>
    /// Every frame starts newly active behaviours, then updates a snapshot. The checks skip
    /// behaviours destroyed or hidden by an earlier Update in the same frame.
    /// </summary>
    public void Frames(int count)
    {
        for (var i = 0; i < count; i++) {
            RunStarts();
            foreach (var behaviour in Active<MonoBehaviour>()) {
                if (behaviour != null && behaviour.gameObject.activeInHierarchy) {
                    Call(behaviour, "Update");
                }
            }
        }
    }

    public void Command(string line)
    {
        // Behaviours shown by the previous command get Start before this command acts on them.
        RunStarts();
        // For "type nameInput My Room", words[0] is "type", rest is "nameInput My Room" and
        // args[0] is "nameInput".
        var words = line.Trim().Split(' ', 2);
        var rest = words.Length > 1 ? words[1] : "";
        var args = rest.Split(' ');
        float x, y;
        int n;
        if (words[0] == "click") {
            Click(rest);
        }
        else if (words[0] == "type") {
            var field = Find<InputField>(args[0]);
            if (field != null) {
                // Takes the text after the field name and one space: with rest "nameInput My
                // Room", Substring(10) gives "My Room". A bare "type nameInput" sets an empty
                // text.
                field.text = rest.Length > args[0].Length ? rest.Substring(args[0].Length + 1) : "";
            }
        }
        else if (words[0] == "frames" && int.TryParse(rest, out n)) {
            Frames(n);
        }
        else if (words[0] == "mouse" && args.Length == 3 && float.TryParse(args[1], out x) && float.TryParse(args[2], out y)) {
            Mouse(args[0], x, y);
        }
        else if (words[0] == "scroll" && float.TryParse(rest, out y)) {
            // The delta lasts one frame only, so CameraManager zooms once; "scroll 2" takes a zoom
            // of 5 to 3.
            Input.mouseScrollDelta = new Vector2(0, y);
            Frames(1);
            Input.mouseScrollDelta = new Vector2(0, 0);
        }
        else if (words[0] == "show") {
            Show(canvas, "");
        }
        else {
            // Unknown commands and unparsable numbers end up here.
            Console.WriteLine("can't use: " + line);
        }
    }

    T Find<T>(string name) where T : Component
    {
        // The first active component of type T whose object has this name.
        var found = Active<T>().FirstOrDefault(c => c.name == name);
        if (found == null) {
            Console.WriteLine("no active " + typeof(T).Name + " named " + name);
        }
        return found;
    }

    public void Click(string name)
    {
        // A button matches by object name, by exact label text, or by label text that starts with
        // the name and a space. A bot entry labelled "bot_1 3" is matched by "bot_1".
        var button = Active<Button>().FirstOrDefault(b => b.name == name || b.GetComponentInChildren<Text>() is Text label
            && (label.text == name || label.text.StartsWith(name + " ")));
        if (button == null) {
            Console.WriteLine("no active button " + name);
            return;
        }
        button.onClick.Invoke();
    }

    public void Mouse(string name, float x, float y)
    {
        var over = ActiveObjects().FirstOrDefault(o => o.name == name);
        if (over == null) {
            Console.WriteLine("no active object " + name);
            return;
        }
        Input.mousePosition = new Vector3(x, y, 0);
        // The exit goes to the old object before the enter goes to the new one. A move within the
        // same object only updates the position.
        if (over != pointerOver && pointerOver != null) {
            foreach (var handler in pointerOver.GetComponents<IPointerExitHandler>()) {
                handler.OnPointerExit(new PointerEventData());
            }
        }
        if (over != pointerOver) {
            foreach (var handler in over.GetComponents<IPointerEnterHandler>()) {
                handler.OnPointerEnter(new PointerEventData());
            }
        }
        pointerOver = over;
    }

    void Show(GameObject obj, string indent)
    {
        if (!obj.activeSelf) {
            return;
        }
        var line = indent + obj.name;
        foreach (var text in obj.GetComponents<Text>()) {
            // A text's colour is printed only when it is not black.
            line += " text \"" + text.text + "\"" + (text.color.Equals(Color.black) ? "" : " " + text.color);
        }
        foreach (var field in obj.GetComponents<InputField>()) {
            line += " input \"" + field.text + "\"";
        }
        foreach (var toggle in obj.GetComponents<Toggle>()) {
            line += toggle.isOn ? " [x]" : " [ ]";
        }
        foreach (var lineRenderer in obj.GetComponents<LineRenderer>()) {
            line += " line " + lineRenderer.startColor + " width " + lineRenderer.startWidth + ":";
            for (var i = 0; i < lineRenderer.positionCount; i++) {
                // Positions are printed as 2D vectors, so z is dropped.
                line += " " + (Vector2)lineRenderer.GetPosition(i);
            }
        }
        Console.WriteLine(line);
        foreach (Transform child in obj.transform) {
            Show(child.gameObject, indent + "  ");
        }
    }
}
