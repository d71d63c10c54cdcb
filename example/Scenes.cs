// Builds the game's three scenes in code, as the editor's scene files would, and registers them by name
// with the stand-in's SceneManager. Placeholder sentences and blank sprites stand in for the game's
// writing and art.
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Maps each name that SceneManager.LoadScene may be given to the method that builds that
    /// scene. The engine runs the builder on the frame after the load is asked for, once the old
    /// objects are cleared. The name "Carrier" builds the DemoEnd scene.
    /// </summary>
    public static void Register()
    {
        SceneManager.scenes["Story"] = Story;
        SceneManager.scenes["Game"] = Game;
        SceneManager.scenes["Carrier"] = DemoEnd;
    }

    static void Story()
    {
        GameObject canvas = Make("Text Canvas");
        Add<StoryDialogueManager>(Make("Story Dialogue"), "TextCanvas", canvas, "DisplayText", Add<TextMeshProUGUI>(Make("Story Text", 0, 0, canvas)),
            "sentences", new[] { "Placeholder story, first sentence.", "Placeholder story, second sentence." });
        GameObject title = Make("Title");
        Add<InstantFadeOut>(title, "FadeText", Add<TextMeshProUGUI>(title, "text", "Placeholder title"));
        Add<SceneLoader>(Make("Scene Loader"));
    }

    static void Game()
    {
        Add<GameStatus>(Make("Game Status"));
        Add<SceneLoader>(Make("Scene Loader"));

        // The player rests on the ground between two walls that both hands reach.
        GameObject player = Make("Player");
        player.tag = "player";
        Add<Rigidbody2D>(player);
        Add<BoxCollider2D>(player, "size", new Vector2(1, 2));
        Launcher launcher = Add<Launcher>(player);
        // Each wall spans x 0.9 to 1.3 on its side and y -1.5 to 2.5. A hand at x 0.7, with its
        // grab target 0.5 further out, reaches x 1.2 at y 0.5, inside that box.
        Wall("Left Wall", -1.1f);
        Wall("Right Wall", 1.1f);
        // The sliders start inactive, so FindObjectsOfType skips them and the engine sends them no
        // Start or Update until something activates them.
        GameObject hitSlider = Make("Hit Slider", 0, 0, null, false);
        Add<Slider>(hitSlider);
        GameObject launchSlider = Make("Launch Slider", 0, 0, null, false);
        Add<Slider>(launchSlider);
        Set(launcher, "hand", Hand(launcher, "Left Hand", -1), "hand1", Hand(launcher, "Right Hand", 1), "latchedGrabRadius", 0.5f, "torqueMultipler", 5000f,
            "hitSlider", Add<HitSlider>(hitSlider, "player", player, "maxSpot", Make("Hit Max Spot", 0, 0, hitSlider), "rotateSpeed", 90f),
            "launchSlider", Add<LaunchSlider>(launchSlider, "player", player, "maxSpot", Make("Launch Max Spot", 0, 0, launchSlider), "rotateSpeed", 90f));

        // The menu starts inactive, and so do the Quit button and both texts under it, so a click=
        // input line finds no Quit button until the menu is shown.
        GameObject menu = Make("Menu", 0, 0, null, false);
        GameObject quit = Make("Quit Button", 0, 0, menu);
        Add<Button>(quit).onClick.AddListener(Add<QuitButton>(quit).Quit);
        Add<UIManager>(Make("UI Manager"), "Menu", menu, "jumpsText", Add<TextMeshProUGUI>(Make("Jumps Text", 0, 0, menu)),
            "fallsText", Add<TextMeshProUGUI>(Make("Falls Text", 0, 0, menu)));

        // The camera starts on FollowPlayer's first target, the origin.
        GameObject camera = Make("Main Camera");
        // Camera.main looks for this exact tag. Without it Camera.main is null, and the engine's
        // mouse handling throws at the first mouse press.
        camera.tag = "MainCamera";
        Add<Camera>(camera);
        Add<FollowPlayer>(camera, "player", launcher);
        // A zone's 4 by 4 trigger meets the player's 1 by 2 box only when the centres are less
        // than 2.5 apart in x and 3 apart in y. So the Camera Zone at (0, 10) needs the player
        // above y 7.
        Zone<CameraTrigger>("Camera Zone", 0, 10, "camPos", new Vector3(0, 10, -10), "followSpeed", 10f);
        Zone<CameraTrigger>("Follow Zone", 10, 0, "camPos", new Vector3(0, 0, -10), "followSpeed", 10f, "follow", true);

        GameObject filter = Make("Darkness Filter");
        Add<SpriteRenderer>(filter);
        Add<DarknessFilter>(filter);
        Add<Alternator>(Make("Moving Platform"), "startingPos", new Vector3(-5, 5), "endingPos", new Vector3(-3, 5), "speed", 2f, "waitTime", 1f);
        Add<Rotator>(Make("Rotating Platform", 5, 5), "rotateDegrees", 90f, "waitTime", 1f, "rotateSpeed", 45f);
        GameObject light = Make("Light");
        Add<Light>(light);
        Add<Pulse>(light);
        // While the camera is at the origin, 600 pixels over a height of 10 units gives 60 pixels
        // a unit. The box at (5, -3) then lies under mouse=700,120 and gets OnMouseDrag while the
        // mouse is held.
        GameObject box = Make("Box", 5, -3);
        Add<BoxCollider2D>(box);
        Add<GoToMouseOnDrag>(box);

        GameObject carrier = Make("Carrier", 23, 0);
        Add<Animator>(carrier);
        Add<Carrier>(carrier, "body", Make("Carrier Body", 0, 0, carrier, false));
        Zone<EventTrigger>("Carrier Zone", 20, 0);
        GameObject canvas = Make("Dialogue Canvas");
        // The Continue button starts inactive, so a click= line cannot find it until something
        // activates it.
        GameObject next = Make("Continue Button", 0, 0, canvas, false);
        Add<Button>(next).onClick.AddListener(Add<DialogueManager>(Make("Dialogue Manager"), "TextCanvas", canvas, "continueButton", next,
            "DisplayText", Add<TextMeshProUGUI>(Make("Dialogue Text", 0, 0, canvas)),
            "sentences", new[] { "Placeholder carrier, first sentence.", "Placeholder carrier, last sentence." }).NextSentence);
    }

    static void DemoEnd()
    {
        GameObject end = Make("Demo End");
        Add<SpriteRenderer>(end);
        Add<DemoTerminator>(end, "fadeInSpeed", 1f, "fadeOutSpeed", 1f);
    }

    /// <summary>
    /// Sets the parent before the local position, so x and y count from the parent. An object made
    /// inactive here also makes its children inactive in the hierarchy.
    /// </summary>
    static GameObject Make(string name, float x = 0, float y = 0, GameObject parent = null, bool active = true)
    {
        GameObject made = new GameObject(name);
        made.transform.parent = parent?.transform;
        made.transform.localPosition = new Vector3(x, y);
        made.SetActive(active);
        return made;
    }

    static T Add<T>(GameObject target, params object[] fields) where T : Component, new() => Set(target.AddComponent<T>(), fields);

    // Sets fields by name, private [SerializeField] ones too, as Unity's serializer does.
    static T Set<T>(T component, params object[] fields)
    {
        // Fields come as name and value pairs, so an odd count throws IndexOutOfRangeException. A
        // name the type lacks gives a null FieldInfo and a NullReferenceException, and a value the
        // field's type cannot hold makes SetValue throw. Private fields declared on a base class
        // of T are not found.
        for (int i = 0; i < fields.Length; i += 2)
            typeof(T).GetField((string)fields[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(component, fields[i + 1]);
        return component;
    }

    static void Wall(string name, float x)
    {
        GameObject wall = Make(name, x, 0.5f);
        // Physics2D.Raycast sees these walls only when its mask has bit 1 << 10 set.
        wall.layer = 10;
        Add<Rigidbody2D>(wall);
        Add<BoxCollider2D>(wall, "size", new Vector2(0.4f, 4));
    }

    // An arm that casts from itself towards its grab target, half a unit further out.
    static Grabber Hand(Launcher jumper, string name, float side)
    {
        GameObject arm = Make(name, 0.7f * side, 0.5f, jumper.gameObject);
        Add<SpriteRenderer>(arm);
        return Add<Grabber>(arm, "jumper", jumper, "hand", arm, "grabTarget", Make(name + " Grab Target", 0.5f * side, 0, arm),
            "defaultPos", new Vector2(0.7f * side, 0.5f), "ArmOpen", new Sprite(), "ArmClosed", new Sprite(),
            "grabJoint", Add<HingeJoint2D>(arm, "enabled", false), "grabFixedJoint", Add<FixedJoint2D>(arm, "enabled", false));
    }

    /// <summary>
    /// Puts a 4 by 4 trigger box at (x, y), then the script T with the given fields. The engine
    /// sends OnTriggerEnter2D to T when a collider with a Rigidbody2D first overlaps the box.
    /// </summary>
    static void Zone<T>(string name, float x, float y, params object[] fields) where T : Component, new()
    {
        GameObject zone = Make(name, x, y);
        Add<BoxCollider2D>(zone, "size", new Vector2(4, 4), "isTrigger", true);
        Add<T>(zone, fields);
    }
}
