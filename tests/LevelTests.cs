using System.Globalization;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class LevelTests : PlayTest {
    [Fact]
    public void TheExitButtonQuits() {
        // Every scene is started through Host.Play, so each test begins from that scene's own
        // start-up state.
        Host.Play("Menu");
        Do("button Exit");
        Assert.True(Host.Quit);
    }

    [Fact]
    public void HoveringAButtonPlaysTheSoundOnItsOwnObject() {
        Host.Play("Menu");
        Do("hover Exit");
        Assert.Equal(new[] { "sound Exit" }, log.Where(l => l.StartsWith("sound")));
    }

    [Fact]
    public void TheGameManagerSetsA960By600Window() {
        Host.Play("Menu");
        Assert.Equal((960, 600, false), (Screen.width, Screen.height, Screen.fullScreen));
    }

    [Fact]
    public void ASpiderChasesAPlayerInRangeAndAHitHurtsFlashesSpeaksAndKnocksBackAtMostOnce() {
        Host.Play("Within_Scene");
        // Within_Scene freezes the player through its intro, about 6 s; placing the player any
        // earlier would not hold.
        Do("wait 6.1");
        Place("Player", 24);
        Do("wait 1.5");
        Assert.Equal(30, X("Spider 1"));
        Do("wait 3");
        // The player begins Within_Scene with 10 health points, so one spider touch leaves "5".
        Assert.Equal("5", Get<TextMeshProUGUI>("Health").text);

        var spider = Get<Spider>("Spider 1");
        spider.TakeDamage(1);
        Assert.Equal("2", Get<TextMesh>("Spider 1 Health").text);
        Assert.Equal(Color.red, spider.spriteRenderer.color);
        Assert.Contains(Get<TextMesh>("Spider 1 Thought").text, spider.hurtDialogue.dialogues);
        // The second push must be ignored. A push of 100 shows up as an x velocity of 10, not 20.
        spider.PushBack(new Vector2(100, 0));
        spider.PushBack(new Vector2(100, 0));
        Assert.Equal(10, spider.riggy.velocity.x);
        // The hurt thought lasts about 4 s: it is still shown at 3.9 s and gone by 4.1 s, while
        // the red tint has already reverted.
        Do("wait 3.9");
        Assert.True(Host.Find("Spider 1 Thought").activeSelf);
        Assert.Equal(Color.black, spider.spriteRenderer.color);
        Do("wait 0.2");
        Assert.False(Host.Find("Spider 1 Thought").activeSelf);

        spider.TakeDamage(2);
        // Unity destroys objects at the end of a frame, so time has to pass before the check.
        Do("wait 0.1");
        // Unity's overloaded == reports a destroyed object as null, while the C# reference itself
        // is still non-null, so Assert.Null would fail here.
        Assert.True(spider == null);
        Assert.Contains("shown Blood Splash(Clone)", log);
        Assert.Contains("shown Spider Eye(Clone)", log);
    }

    [Fact]
    public void EveryTwentySecondsAPairOfPropsSpawnsDriftsBobsAndIsGone() {
        Host.Play("Within_Scene");
        var close = Host.Find("Close Thingy(Clone)");
        var start = close.transform.position;
        var speed = close.GetComponent<ThingyMachiny>().speed;
        Assert.InRange(speed, 1, 2);
        Assert.InRange(start.y, -8, 8);
        Assert.NotNull(Host.Find("Far Thingy(Clone)"));
        Do("wait 10");
        // Drift is linear: x after 10 s is start.x + speed * 10, checked to 0 decimal places.
        Assert.Equal(start.x + speed * 10, close.transform.position.x, 0);
        // The bob is sin(Time.time) added to the spawn height, so it is zero at spawn.
        Assert.Equal(start.y + Mathf.Sin(Time.time), close.transform.position.y, 3);
        Do("wait 10");
        // By 20 s the first pair is destroyed and a second pair has spawned, which is why "shown"
        // appears twice.
        Assert.True(close == null);
        Assert.Equal(2, log.Count(l => l == "shown Close Thingy(Clone)"));
        Assert.NotNull(Host.Find("Close Thingy(Clone)"));
    }

    [Fact]
    public void ThePupilPointsAtThePlayerWithinTheEyesRadius() {
        Host.Play("Within_Scene");
        Do("wait 0.1");
        Vector3 eye = Host.Find("Eye").transform.position, player = Host.Find("Player").transform.position;
        var look = Host.Find("Pupil").transform.position - eye;
        // The pupil sits exactly 0.3 from the eye centre, whatever the player's distance.
        Assert.Equal(0.3f, look.magnitude, 3);
        Assert.Equal((player - eye).normalized.x, look.normalized.x, 3);
    }

    [Fact]
    public void TheTailsPointsTrailBehindTheLurker() {
        Host.Play("Lurker_Scene");
        Do("wait 20");
        var points = Get<LineRendererController>("Tail").segmentPoses;
        // The first tail point is pinned to the Lurker's position, here (60, 2).
        Assert.Equal(new Vector3(60, 2), points[0]);
        Assert.Equal(65, points[1].x, 1);
        // Zip pairs each point with the one before it, so every segment lies 4 to 5.1 further
        // along +x.
        Assert.All(points.Skip(1).Zip(points), p => Assert.InRange(p.First.x - p.Second.x, 4, 5.1f));
    }

    [Fact]
    public void TheTutorialPlantBreaksItsBlockadeOpensTheCameraHealsAndFreezes() {
        Host.Play("Tutorial_Scene");
        Do("wait 6.1");
        Place("Player", -17.2f);
        Do("hold D 0.1", "wait 5");
        Place("Player", -7);
        Do("hold D 0.2", "press E");
        Assert.False(Get<Collider2D>("Plant Blockade").enabled);
        // Eating the tutorial plant raises the camera limit to 145. The spider's death later
        // raises it to 178.
        Assert.Equal(145, Get<CameraController>("Main Camera").maxX);
        Assert.Equal("20", Get<TextMeshProUGUI>("Health").text);
        Assert.Null(Host.Find("Tutorial Plant"));
        var x = X("Player");
        // The player stays frozen for at least 1.9 s after eating, so holding D moves nothing.
        Do("hold D 1.9");
        Assert.Equal(x, X("Player"));
        Assert.Null(Host.Find("Plant Blockade"));
        Assert.Contains("text World Dialogue ID: 2: (dialogue 2)", log);
        // The thought appears between 3.8 s and 4.1 s after eating.
        Do("wait 1.9");
        Assert.DoesNotContain("text World Dialogue ID: -1: Did it scream? Why did I eat it", log);
        Do("wait 0.3");
        Assert.Contains("text World Dialogue ID: -1: Did it scream? Why did I eat it", log);
    }

    [Fact]
    public void TheTutorialSpiderStaysPutAndItsDeathOpensTheWayWithADialogueAndAThought() {
        Host.Play("Tutorial_Scene");
        Do("wait 6.1");
        Place("Player", 4);
        Do("wait 3");
        Assert.Equal(8, X("Tutorial Spider"));
        // InvariantCulture keeps a "." decimal separator whatever the machine's locale. Clicks 0.5
        // s apart clear the spider's 0.2 s damage window, so three hits take all 3 health points.
        for (int i = 0; i < 3; i++) Do("click " + X("Tutorial Spider").ToString(CultureInfo.InvariantCulture) + " 0", "wait 0.5");
        Assert.Null(Host.Find("Tutorial Spider"));
        Assert.Contains("shown Blood Splash(Clone)", log);
        Assert.Contains("shown Spider Eye(Clone)", log);
        Assert.Equal(178, Get<CameraController>("Main Camera").maxX);
        Do("hold A 1");
        // The spider's death freezes the player for at least 1 s.
        Assert.Equal(4, X("Player"));
        Assert.Contains("text World Dialogue ID: 9: (dialogue 9)", log);
        Do("wait 1");
        Assert.Null(Host.Find("Spider Blockade"));
        Do("wait 3");
        Assert.Contains("text World Dialogue ID: -1: I shouldn't eat it..", log);
    }

    /// <summary>
    /// 11.1 s covers the Lurker intro freeze (6 s plus 5 more). Walking right from 18 enters the
    /// Lurker Trigger.
    /// </summary>
    void EnterTheArena() {
        Host.Play("Lurker_Scene");
        Do("wait 11.1");
        Place("Player", 18);
        Do("hold D 0.2");
    }

    [Fact]
    public void TheArenaTriggerClosesTheArenaBringsTheLurkerAndShowsBothEndings() {
        EnterTheArena();
        Assert.False(Get<Collider2D>("Lurker Trigger").enabled);
        Assert.Equal((10f, 32f), (Get<CameraController>("Main Camera").minX, Get<CameraController>("Main Camera").maxX));
        Assert.True(Host.Find("Blockage 1").activeSelf && Host.Find("Blockage 2").activeSelf);
        Do("wait 1.9");
        // At 1.9 s the Lurker is still on its way. By 3.1 s it stands at exactly 38.
        Assert.InRange(X("Lurker"), 39, 59);
        Assert.False(Host.Find("Give Trigger").activeSelf);
        Do("wait 1.2");
        Assert.Equal(38, X("Lurker"));
        Assert.True(Host.Find("Give Trigger").activeSelf && Host.Find("Reject Trigger").activeSelf);
        Assert.Null(Host.Find("Lurker Trigger"));
        Do("wait 0.6");
        Assert.Contains("text World Dialogue ID: 4: (dialogue 4)", log);
    }

    [Fact]
    public void GivingFreezesAndCorruptsThePlayerMovesTheLurkerAndEndsAfterDialogueSix() {
        EnterTheArena();
        // Walking left after the Lurker arrives reaches the Give trigger. Walking right reaches
        // the Reject trigger.
        Do("wait 3.5", "hold A 0.9");
        Assert.Equal("Corrupted", Get<SpriteRenderer>("Player").sprite.name);
        Do("hold A 1.9");
        Assert.Contains("faded World Dialogue ID: 4", log);
        Assert.DoesNotContain("text World Dialogue ID: 6: (dialogue 6)", log);
        Do("wait 0.7");
        Assert.Equal(22, X("Lurker"));
        Assert.Contains("text World Dialogue ID: 6: (dialogue 6)", log);
        // The end scene appears between 14.2 s and 14.5 s after dialogue 6.
        Do("wait 14.2");
        Assert.False(Host.Find("End Scene").activeSelf);
        Do("wait 0.3");
        Assert.True(Host.Find("End Scene").activeSelf);
        Assert.InRange(X("Player"), 11, 13);
    }

    [Fact]
    public void RejectingFreezesAndCorruptsThePlayerEndsAfterFifteenSecondsAndLeadsToTheMenu() {
        EnterTheArena();
        Do("wait 3.5", "hold D 1.2");
        Assert.Equal("Corrupted", Get<SpriteRenderer>("Player").sprite.name);
        Do("hold D 5");
        Assert.Contains("text World Dialogue ID: 5: (dialogue 5)", log);
        Assert.InRange(X("Player"), 29, 30);
        Assert.Contains("faded World Dialogue ID: 4", log);
        Assert.Equal(38, X("Lurker"));
        Do("wait 9.6");
        Assert.False(Host.Find("End Scene").activeSelf);
        Do("wait 0.5", "button Menu Button", "wait 0.1");
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void ThePitShowsTheDeadSceneEachTimeThePlayerStepsIn() {
        Host.Play("Within_Scene");
        Do("wait 6.1");
        Place("Player", -6);
        Do("hold A 0.3");
        Assert.True(Host.Find("Dead Scene").activeSelf);
        // Stepping out and back in has to restart the animation, so "start" is logged twice.
        Do("hold D 0.3", "hold A 0.3");
        Assert.Equal(2, log.Count(l => l == "animator Dead Scene: start"));
    }

    [Fact]
    public void TheProgressBarClampsItsValueAndMapsItOntoTheMask() {
        var bar = new GameObject("Bar").AddComponent<ProgressBar>();
        var mask = bar.gameObject.AddComponent<Image>();
        foreach (var (field, value) in new (string, object)[] { ("properties", new ProgressBarProperties { minimum = 10, maximum = 210 }), ("mask", mask), ("fill", mask) }) {
            // The bar's fields are private, so reflection sets them. One Image serves as both mask
            // and fill.
            typeof(ProgressBar).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(bar, value);
        }
        // (60 - 10) / (210 - 10) = 0.25.
        bar.FillAmount = 60;
        Assert.Equal(0.25f, mask.fillAmount);
        // Values are clamped to [minimum, maximum] before mapping: 500 becomes 210 (fill 1), and
        // -5 becomes 10 (fill 0).
        bar.FillAmount = 500;
        Assert.Equal((210, 1f), (bar.FillAmount, mask.fillAmount));
        bar.FillAmount = -5;
        Assert.Equal((10, 0f), (bar.FillAmount, mask.fillAmount));
        bar.FillAmount = 60;
        bar.ResetValues();
        Assert.Equal(10, bar.FillAmount);
    }

    [Fact]
    public void MouseQueriesFindTheWorldPointAndThe2DColliderUnderThePointer() {
        Host.Play("Within_Scene");
        Do("wait 0.1");
        // This is the screen point of world (0.2, 0.5), which lies on the player's 2D collider.
        Input.mousePosition = Camera.main.WorldToScreenPoint(new Vector3(0.2f, 0.5f));
        Assert.Equal(0.2f, Utils.GetMouseToScreenWorld().x, 3);
        Assert.Same(Get<Collider2D>("Player"), Raycasts.RaycastToMousePosition2D().collider);
        // The scene has only 2D colliders, so the 3D raycast hits nothing.
        Assert.False(Raycasts.RaycastToMousePosition(out _));
    }

    [Fact]
    public void ForceDelete_FadesOutOnlyTheDialogueWithItsId() {
        Host.Play("Lurker_Scene");
        WorlDialogueEventSystem.CallOnPlayerPassage(5);
        Do("wait 1");
        // An id that doesn't match must leave dialogue 5 still appearing.
        WorlDialogueEventSystem.CallForceDelete(4);
        Assert.Equal(DialogueState.Appearing, Get<WorldDialogueController>("World Dialogue ID: 5").state);
        WorlDialogueEventSystem.CallForceDelete(5);
        Do("wait 0.6");
        Assert.Contains("hidden World Dialogue ID: 5", log);
    }
}
