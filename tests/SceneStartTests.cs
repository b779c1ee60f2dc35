/*
 * Drives the menu and the two intro scenes with scripted input and timed waits, then checks fades,
 * scene changes, the frozen player and the controls handed back. Each Do call advances play time,
 * so the asserts between calls pin events to time windows. Log entries show when animators start
 * and when dialogue text is shown.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class SceneStartTests : PlayTest {
    [Fact]
    public void StartFadesIntoTheTutorialWhoseIntroFreezesThePlayerAndShowsTheProlog() {
        Host.Play("Menu");
        Do("button Start", "wait 1");
        Assert.True(Host.Find("Fade").activeSelf);
        // Checks the fade image is about half opaque one second after Start is pressed.
        Assert.InRange(Get<Image>("Fade").color.a, 0.45f, 0.55f);
        Do("wait 1.35");
        // Together with the next check, this pins the scene switch to between 2.35 s (1 + 1.35)
        // and 2.45 s after Start.
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Do("wait 0.1");
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);

        Do("hold D 1.9");
        Assert.Equal(-15.4f, Get<CameraController>("Main Camera").maxX);
        Assert.True(Host.Find("Prologue").activeSelf);
        // The player has not moved although D was held for 1.9 s, so the intro is holding it in
        // place.
        Assert.Equal(-25, X("Player"));
        Assert.DoesNotContain("animator Prologue: start", log);
        Do("wait 0.2");
        // The prologue animator starts between 1.9 s and 2.1 s into the scene.
        Assert.Contains("animator Prologue: start", log);
        Do("wait 3.95");
        Assert.Null(Host.Find("Prologue"));
        Do("hold D 0.5");
        // Once the prologue object is gone, holding D moves the player again, past -22 from its
        // start at -25.
        Assert.True(X("Player") > -22);
        Assert.Contains("text World Dialogue ID: 0: (dialogue 0)", log);
    }

    [Fact]
    public void WithinIntroFreezesThenHandsBackControlWithAttackHealthAndDash() {
        Host.Play("Within_Scene");
        Do("hold D 1.9");
        Assert.True(Host.Find("Scene UI").activeSelf);
        Assert.Equal(0, X("Player"));
        Do("wait 0.2");
        Assert.Contains("animator Scene UI: start", log);
        Assert.DoesNotContain("animator Lurker Demonstration: start", log);
        Do("wait 4");
        Assert.Contains("animator Lurker Demonstration: start", log);
        Assert.Null(Host.Find("Scene UI"));
        Assert.True(Get<PlayerController>("Player").canAttack);
        Assert.True(Host.Find("Health").activeSelf);
        Do("hold D LeftShift 0.5");
        // Holding LeftShift with D for 0.5 s carries the player to about 8, a dash.
        Assert.InRange(X("Player"), 7.5f, 8.5f);
        Assert.Contains("text World Dialogue ID: 0: (dialogue 0)", log);
    }

    [Fact]
    public void LurkerIntroKeepsThePlayerFrozenFiveSecondsMoreWithAThought() {
        Host.Play("Lurker_Scene");
        Do("wait 2.1");
        Assert.Contains("animator Scene UI: start", log);
        Do("wait 4");
        Assert.Null(Host.Find("Scene UI"));
        Assert.True(Get<PlayerController>("Player").canAttack);
        Assert.True(Host.Find("Health").activeSelf);
        Do("hold D 4.8");
        // The player is still at 0 after 4.8 s of holding D, the extra frozen time.
        Assert.Equal(0, X("Player"));
        Assert.Contains("text World Dialogue ID: 0: (dialogue 0)", log);
        Do("wait 0.2", "hold D LeftShift 0.5");
        Assert.InRange(X("Player"), 7.5f, 8.5f);
        // The thought with ID -1 is checked as absent here and present after half a second more.
        Assert.DoesNotContain("text World Dialogue ID: -1: Who are you?..", log);
        Do("wait 0.5");
        Assert.Contains("text World Dialogue ID: -1: Who are you?..", log);
    }
}
