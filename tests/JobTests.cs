// Plays each job through the example's scenes and the stand-in's frame loop, as the game joins its scripts.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

// The stand-in's state is shared, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the game's scenes frame by frame and checks what the scripts do in response: each test
/// loads a scene with Play, sets input in the static Input axes and buttonsDown, and advances
/// Engine.Frame through Frames, Hold and Until. It then inspects objects located with Find and
/// fields read by name with Field. The constructor resets the shared input and gives each test a
/// new empty save directory. Every helper removes the buttons and axes it set before returning, so
/// input never leaks from one step into the next.
/// </summary>
public class JobTests
{
    public JobTests()
    {
        Scenes.Register();
        // A fresh temporary directory for each test means SaveSystem starts with no GameData.txt,
        // which the first-start test depends on.
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
        // Set to true here because the quit tests check that it turns false.
        Application.isPlaying = true;
        Input.axes.Clear();
        Input.mouseHeld = false;
    }

    [Fact]
    public void StoryTypesItsSentencesInTurnAndFire1FadesOutToTheGame()
    {
        Play("Story");
        StoryDialogueManager story = Find<StoryDialogueManager>();
        TextMeshProUGUI text = story.DisplayText, title = Field<TextMeshProUGUI>(Find<InstantFadeOut>(), "FadeText");
        // Play has already run three frames, so only the first one to three characters of the
        // first sentence are typed.
        Assert.InRange(text.text.Length, 1, 3);
        Assert.StartsWith(text.text, story.sentences[0]);
        // The whole first sentence appears, and then only the first letter of the second, so the
        // second sentence replaces the first rather than being appended to it.
        Assert.True(Until(() => text.text == story.sentences[0], 100));
        Assert.True(Until(() => text.text == story.sentences[1].Substring(0, 1), 100));
        Frames(1, "Fire1");
        // Find returns null until the Game scene's Launcher exists, and a null UnityEngine.Object
        // converts to false.
        Assert.True(Until(() => Find<Launcher>(), 110));
        // By the time the game has loaded, the fade has taken the story text below half red and
        // the title to black.
        Assert.InRange(text.color.r, 0, 0.5f);
        Assert.Equal(0, title.color.r);
    }

    [Fact]
    public void AimTurnsFire1ChargesAndASecondFire1JumpsTowardsTheAimCountingAndSavingIt()
    {
        Play("Game");
        HitSlider aim = Find<HitSlider>();
        Hold("Horizontal", -1, 50);
        // Holding Horizontal at -1 for 50 frames stops the aim at 90 degrees.
        Assert.Equal(90, aim.transform.eulerAngles.z, 1);
        Frames(10, "Fire1");
        float value = aim.GetComponent<Slider>().value;
        // Ten frames of charging leave the slider between 0.15 and 0.25.
        Assert.InRange(value, 0.15f, 0.25f);
        Frames(1, "Fire1");
        Rigidbody2D body = Find<Launcher>().GetComponent<Rigidbody2D>();
        // Aimed at 90 degrees, the jump goes straight left, so all the power -10 * (1 -
        // |maxHitValue - value|) is in x and none is in y.
        Assert.Equal(-10 * (1 - Math.Abs(aim.maxHitValue - value)), body.velocity.x, 3);
        Assert.Equal(0, body.velocity.y, 3);
        Assert.Equal(1, Find<GameStatus>().jumps);
        // LoadData reads the file on disk, so this confirms the jump was saved as soon as it was
        // made.
        Assert.Equal(1, SaveSystem.LoadData(null).jumps);
    }

    [Fact]
    public void AFullSliderJumpsAtItsPowerTheNextChargeStartsAtZeroAndOnlyAJumpFromLowerDownCountsAFall()
    {
        Play("Game");
        GameStatus status = Find<GameStatus>();
        Frames(1, "Fire1");
        // One Fire1 press with no second press lets the slider fill, and the jump then fires by
        // itself within 60 frames.
        Assert.True(Until(() => status.jumps == 1, 60));
        Assert.Equal(5, Find<Launcher>().GetComponent<Rigidbody2D>().velocity.y, 3);
        // The player lands at y -1, and the jump from there counts a fall; the later jumps from y
        // 1 add no falls.
        Land(0, -1);
        Jump();
        Assert.Equal(1, status.falls);
        // In flight, neither aiming nor charging, Fire1 doesn't jump.
        Frames(60, "Fire1");
        Land(0, 1);
        Frames(1, "Fire1");
        // Once landed, a single Fire1 press jumps, and the next press jumps again.
        Assert.Equal(2, status.jumps);
        Frames(1, "Fire1");
        Assert.Equal((3, 1), (status.jumps, status.falls));
    }

    [Fact]
    public void AnActiveLaunchSliderRunsUpAndDownTurnsAndLaunchesWhileFire1IsHeld()
    {
        Play("Game");
        // The launch slider is a private field of Launcher, so it is read by reflection.
        LaunchSlider launch = Field<LaunchSlider>(Find<Launcher>(), "launchSlider");
        launch.gameObject.SetActive(true);
        Slider slider = launch.GetComponent<Slider>();
        // The active slider rises to its maximum and then falls back to its minimum, each within
        // 60 frames.
        Assert.True(Until(() => slider.value == slider.maxValue, 60));
        Assert.True(Until(() => slider.value == slider.minValue, 60));
        Hold("Horizontal", 1, 10);
        float angle = launch.transform.eulerAngles.z;
        // Ten frames of Horizontal at 1 turn the slider by -18 degrees, and eulerAngles reports
        // that as 342.
        Assert.Equal(342, angle, 1);
        Hold("Fire1", 1, 1);
        // The power is 10 * (1 - |1 - value|), so a slider at its maximum of 1 gives the full 10.
        float power = 10 * (1 - Math.Abs(1 - slider.value));
        Vector2 velocity = Find<Launcher>().GetComponent<Rigidbody2D>().velocity;
        // The jump direction is the slider angle plus 90 degrees: an angle of 0 points straight
        // up, and 342 gives 72 degrees, up and to the right.
        Assert.True(velocity == power * new Vector2(Mathf.Cos((angle + 90) * Mathf.Deg2Rad), Mathf.Sin((angle + 90) * Mathf.Deg2Rad)));
        Assert.False(launch.gameObject.activeSelf);
        // Launching hides the slider and resets its rotation for the next use.
        Assert.Equal(0, launch.transform.eulerAngles.z);
        Assert.Equal(1, Find<GameStatus>().jumps);
    }

    [Fact]
    public void InFlightHorizontalLeansUpTo360AndWhileGrabbingSwingsAroundTheHand()
    {
        Play("Game");
        Launcher player = Jump();
        Hold("Horizontal", 1, 10);
        // In Unity 2D a negative angular velocity is clockwise, so Horizontal at 1 spins the
        // player clockwise.
        Assert.Equal(-400, player.GetComponent<Rigidbody2D>().angularVelocity, 2);
        // At x -0.3 the left hand touches a wall, as the grab test below also shows.
        player.transform.position = new Vector3(-0.3f, 0);
        Hold("Grab", 1, 2);
        Transform hand = Field<Grabber>(player, "hand").transform;
        Vector3 grip = hand.position;
        Hold("Horizontal", 1, 10);
        Assert.Equal(10, player.transform.eulerAngles.z, 2);
        // While grabbing, the turn pivots about the hand, so the hand keeps its exact position.
        Assert.True(hand.position == grip);
    }

    [Fact]
    public void GrabHoldsTheWallAtTheContactBothHandsLatchAndUngrabReleasesAll()
    {
        Play("Game");
        Launcher player = Jump();
        Grabber left = Field<Grabber>(player, "hand"), right = Field<Grabber>(player, "hand1");
        SpriteRenderer arm = left.GetComponent<SpriteRenderer>();
        player.transform.position = new Vector3(0, 10);
        Hold("Grab", 1, 2);
        // At (0, 10) no wall is in reach, so Grab holds nothing and the arm shows the closed
        // sprite.
        Assert.False(left.grabbing || right.grabbing);
        Assert.Same(Field<Sprite>(left, "ArmClosed"), arm.sprite);
        player.transform.position = new Vector3(-0.3f, 0);
        Frames(1);
        Assert.Same(Field<Sprite>(left, "ArmOpen"), arm.sprite);
        // A hand touching a wall without grabbing shows the open arm at full colour.
        Assert.Equal(1, arm.color.r);
        Hold("Grab", 1, 1);
        Assert.True(left.grabJoint.enabled && !right.grabbing);
        Assert.Same(left.collidingWall, left.grabJoint.connectedBody);
        // The connected anchor is in the wall body's local space, and it is where the hand made
        // contact.
        Assert.True(left.grabJoint.connectedAnchor == new Vector2(0.1f, 0));
        Assert.Same(Field<Sprite>(left, "ArmClosed"), arm.sprite);
        // Holding a wall dims the arm to half red.
        Assert.Equal(0.5f, arm.color.r);
        player.transform.position = Vector3.zero;
        Hold("Grab", 1, 2);
        // At the origin both hands touch walls, so the fixed joints latch and replace the grab
        // joints.
        Assert.True(player.latching && left.grabFixedJoint.enabled && right.grabFixedJoint.enabled);
        Assert.False(left.grabJoint.enabled || right.grabJoint.enabled);
        Assert.Equal(0.5f, left.grabRadius);
        Frames(1, "Ungrab");
        Assert.False(player.grabbing || left.grabbing || right.grabbing || left.grabFixedJoint.enabled || right.grabFixedJoint.enabled);
        // Ungrab restores the grab radius that was reduced to 0.5 while latched.
        Assert.Equal(left.originalGrabRadius, left.grabRadius);
    }

    [Fact]
    public void BothHandsTouchingStopThePlayerAndAHandThatLosesItsWallLetsGo()
    {
        Play("Game");
        Launcher player = Jump();
        Grabber left = Field<Grabber>(player, "hand"), right = Field<Grabber>(player, "hand1");
        player.transform.position = new Vector3(-0.3f, 0);
        Hold("Grab", 1, 1);
        player.transform.position = Vector3.zero;
        // Moving to the origin lets the right hand grab as well, and with both hands holding, the
        // player comes to a stop.
        Frames(2);
        Assert.True(player.GetComponent<Rigidbody2D>().velocity == Vector2.zero);
        Assert.True(right.grabbing && player.latching);
        // Moving the left hand's wall five units away takes it out of reach, so that hand lets go
        // and the latch ends, while the right hand keeps its grip.
        left.collidingWall.transform.position += new Vector3(-5, 0);
        Frames(1);
        Assert.False(left.grabbing || left.grabFixedJoint.enabled || player.latching);
        Assert.True(right.grabbing);
    }

    [Fact]
    public void AFirstStartWithNoSaveCountsSecondsAndJumpsAndTheNextStartLoadsThem()
    {
        Play("Game");
        GameStatus status = Find<GameStatus>();
        Frames(100);
        Jump();
        // The time counted reads exactly 2 after Play's 3 frames, these 100 and the jump's 11.
        Assert.Equal((1, 2f), (status.jumps, status.timePlayed));
        // Quit saves the data, so the reload that follows starts from the saved jumps and time.
        Application.Quit();
        Play("Game");
        status = Find<GameStatus>();
        Assert.Equal((1, 2f), (status.jumps, status.timePlayed));
        SaveSystem.DeleteData();
        Assert.False(File.Exists(Application.persistentDataPath + "/GameData.txt"));
        using (FileStream file = File.Create(Application.persistentDataPath + "/GameData.txt"))
            new BinaryFormatter().Serialize(file, new List<int>());
        Assert.Throws<SerializationException>(() => SaveSystem.LoadData(null));
    }

    [Fact]
    public void CancelShowsTheStatisticsAndHidesThemAndTheMenusQuitButtonQuitsAndSaves()
    {
        Play("Game");
        Jump();
        Frames(60);
        UIManager ui = Find<UIManager>();
        GameObject menu = Field<GameObject>(ui, "Menu");
        Frames(1, "Cancel");
        Assert.True(menu.activeSelf);
        // The statistics are shown as a count followed by a word, for example "1 Jumps".
        Assert.Equal("1 Jumps", Field<TextMeshProUGUI>(ui, "jumpsText").text);
        Assert.Equal("0 Falls", Field<TextMeshProUGUI>(ui, "fallsText").text);
        Frames(1, "Cancel");
        Assert.False(menu.activeSelf);
        // A third Cancel opens the menu again, which makes its quit button reachable.
        Frames(1, "Cancel");
        Find<QuitButton>().GetComponent<Button>().onClick.Invoke();
        Assert.False(Application.isPlaying);
        // Quitting from the menu saves a play time of 1.
        Assert.Equal(1, SaveSystem.LoadData(null).timePlayed);
    }

    [Fact]
    public void ACameraZoneEasesTheCameraToItsSpotAndAFollowZoneMakesItFollowThePlayer()
    {
        Play("Game");
        Transform camera = Camera.main.transform, player = Find<Launcher>().transform;
        player.position = new Vector3(0, 10);
        // At (0, 10) the player is inside a camera zone, and the camera eases there, keeping its z
        // of -10.
        Assert.True(Until(() => camera.position == new Vector3(0, 10, -10), 250));
        player.position = new Vector3(10, 0);
        Assert.True(Until(() => camera.position == new Vector3(10, 0, -10), 100));
        player.position = new Vector3(11, 1);
        // Inside a follow zone the camera tracks the player closely enough to catch a move of one
        // unit within 20 frames.
        Assert.True(Until(() => camera.position == new Vector3(11, 1, -10), 20));
    }

    [Fact]
    public void TheCarriersZoneStartsTheDialogueOnceAndItsEndFadesOutToTheCarrierScene()
    {
        Play("Game");
        // Calling EndDemo directly loads the scene that holds the DemoTerminator within one frame;
        // Game is then loaded again for the dialogue checks.
        Find<Carrier>().EndDemo();
        Frames(1);
        Assert.NotNull(Find<DemoTerminator>());
        Play("Game");
        DialogueManager dialogue = Find<DialogueManager>();
        Carrier carrier = Find<Carrier>();
        Animator animator = carrier.GetComponent<Animator>();
        Transform player = Find<Launcher>().transform;
        // x 20 lies inside the carrier's zone, where Fire1 starts the dialogue.
        player.position = new Vector3(20, 0);
        Frames(3, "Fire1");
        Assert.True(animator.GetBool("dialogueTriggered") && dialogue.TextCanvas.activeSelf);
        // The continue button stays hidden while a sentence is still being typed.
        Assert.False(dialogue.continueButton.activeSelf);
        Assert.True(Until(() => dialogue.continueButton.activeSelf, 100));
        Assert.Equal(dialogue.sentences[0], dialogue.DisplayText.text);
        // Leaving the zone and coming back must not restart the dialogue.
        player.position = new Vector3(30, 0);
        Frames(1);
        player.position = new Vector3(20, 0);
        dialogue.continueButton.GetComponent<Button>().onClick.Invoke();
        Assert.False(dialogue.continueButton.activeSelf);
        Assert.True(Until(() => dialogue.DisplayText.text == dialogue.sentences[1], 100));
        // Fire1 after the last sentence ends the talk: the carrier's body appears and the canvas
        // closes.
        Frames(1, "Fire1");
        Assert.True(Field<GameObject>(carrier, "body").activeSelf && animator.GetBool("doneTalking"));
        Assert.False(dialogue.TextCanvas.activeSelf);
        // Another Fire1 does not reopen the dialogue, and the fade then reaches the Carrier scene.
        Frames(1, "Fire1");
        Assert.False(dialogue.continueButton.activeSelf);
        Assert.True(Until(() => Find<DemoTerminator>(), 800));
    }

    [Fact]
    public void TheDemoEndFadesFromBlackToWhiteAndBackThenQuits()
    {
        Play("Carrier");
        SpriteRenderer screen = Find<DemoTerminator>().GetComponent<SpriteRenderer>();
        Assert.Equal(0, screen.color.r);
        // The screen fades from black to white within 150 frames and back to black within 250, and
        // only then does the application quit.
        Assert.True(Until(() => screen.color.r >= 1, 150));
        Assert.True(Until(() => screen.color.r <= 0, 250));
        Assert.True(Application.isPlaying);
        Assert.True(Until(() => !Application.isPlaying, 60));
    }

    [Fact]
    public void TheLevelFadesInItsPlatformsMoveAndTurnAndItsLightPulses()
    {
        Play("Game");
        SpriteRenderer filter = Find<DarknessFilter>().GetComponent<SpriteRenderer>();
        Transform platform = Find<Alternator>().transform, turner = Find<Rotator>().transform;
        Light light = Find<Pulse>().GetComponent<Light>();
        Assert.Equal(0, turner.eulerAngles.z);
        // The platform alternates between (-3, 5) and (-5, 5), while the rotator turns from 0, the
        // light pulses between 0 and at least 0.3, and the darkness filter fades out.
        Assert.True(Until(() => platform.position == new Vector3(-3, 5), 120));
        Assert.InRange(turner.eulerAngles.z, 1, 90);
        Assert.True(Until(() => light.intensity <= 0, 60));
        Assert.True(Until(() => platform.position == new Vector3(-5, 5), 100));
        Assert.True(Until(() => filter.color.a <= 0, 30));
        Assert.True(Until(() => light.intensity >= 0.3f, 50));
    }

    [Fact]
    public void ABoxDraggedWithTheMouseFollowsThePointer()
    {
        Play("Game");
        Find<Launcher>().transform.position = new Vector3(10, 0);
        // Moving the player to (10, 0) brings the camera, and with it the box, into view.
        Assert.True(Until(() => Camera.main.transform.position == new Vector3(10, 0, -10), 100));
        Transform box = Find<GoToMouseOnDrag>().transform;
        foreach (Vector3 press in new[] { new Vector3(700, 120), new Vector3(100, 120) })
        {
            Input.mouseHeld = true;
            Input.mousePosition = press;
            Frames(1);
            Input.mousePosition = new Vector3(460, 360);
            Frames(1);
            Input.mouseHeld = false;
            Frames(1);
            // Pressed away from the box, nothing moves; pressed on it, the box follows to (11, 1) at its
            // own depth, in front of the camera that follows the player.
            Assert.True(box.position == (press.x == 700 ? new Vector3(5, -3) : new Vector3(11, 1)));
        }
    }

    static void Play(string scene)
    {
        SceneManager.LoadScene(scene);
        // Three frames let the loaded scene update before any test reads it; the story test relies
        // on this for its one to three typed characters.
        Frames(3);
    }

    // Runs frames with these buttons pressed on the first and held through them all.
    static void Frames(int count, params string[] pressed)
    {
        foreach (string button in pressed)
            Input.axes[button] = 1;
        for (int i = 0; i < count; i++)
        {
            // Only the first frame reports the buttons as newly pressed; later frames see them as
            // held through the axes.
            Input.buttonsDown = i == 0 ? pressed.ToList() : new List<string>();
            Engine.Frame();
        }
        foreach (string button in pressed)
            Input.axes.Remove(button);
    }

    static void Hold(string axis, float value, int count)
    {
        Input.axes[axis] = value;
        Frames(count);
        Input.axes.Remove(axis);
    }

    static bool Until(Func<bool> done, int most)
    {
        // done is checked before each frame, so Until returns true without running any frames if
        // done is already true; otherwise it runs at most the given number of frames.
        for (int i = 0; i < most && !done(); i++)
            Frames(1);
        return done();
    }

    // Fire1 charges and a second Fire1 jumps.
    static Launcher Jump()
    {
        // Ten frames of charging leave the slider near 0.2, and then a fresh press makes the jump.
        Frames(10, "Fire1");
        Frames(1, "Fire1");
        return Find<Launcher>();
    }

    // The player ends a flight there, at rest, as the physics would.
    static void Land(float x, float y)
    {
        Rigidbody2D body = Find<Launcher>().GetComponent<Rigidbody2D>();
        body.transform.position = new Vector3(x, y);
        body.velocity = Vector2.zero;
        // Three frames give the scripts time to notice the landing before the next input.
        Frames(3);
    }

    static T Find<T>() where T : Object => Object.FindObjectOfType<T>();

    /// <summary>
    /// Public and private instance fields declared on the owner's runtime type are both found, so
    /// tests can read serialized private references by their field name.
    /// </summary>
    static T Field<T>(object owner, string name) => (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(owner);
}
