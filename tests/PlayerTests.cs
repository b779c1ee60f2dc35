using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class PlayerTests : PlayTest {
    [Fact]
    public void WalkStopsOnKeyUpAndADashPassesThroughThenWaitsThreeSeconds() {
        Host.Play("Within_Scene");
        // Half a second of walking covers about 4 units, and nothing drifts after key-up.
        Do("wait 6.1", "hold D 0.5", "wait 0.5");
        Assert.InRange(X("Player"), 3.9f, 4.3f);
        var x = X("Player");
        // During a dash the collider is off and the sprite is fully transparent.
        Do("hold A LeftShift 0.1");
        Assert.False(Get<Collider2D>("Player").enabled);
        Assert.Equal(0, Get<SpriteRenderer>("Player").color.a);
        Do("wait 0.2");
        Assert.True(Get<Collider2D>("Player").enabled);
        Assert.True(Get<SpriteRenderer>("Player").color.a >= 1);
        Assert.InRange(X("Player"), x - 5.2f, x - 4.7f);
        x = X("Player");
        // This second dash starts 2.6 s after the first, inside the 3 s cooldown, so it only walks
        // about 0.8.
        Do("wait 2.3", "hold A LeftShift 0.1", "wait 0.1");
        Assert.InRange(X("Player"), x - 0.9f, x - 0.7f);
        x = X("Player");
        // By now 3.3 s have passed since the first dash, so a dash covers about 5 units again.
        Do("wait 0.5", "hold A LeftShift 0.1", "wait 0.1");
        Assert.InRange(X("Player"), x - 5.2f, x - 4.7f);
    }

    [Fact]
    public void APromptShowsInReachOfAPlantWhichHealsAndAPortalLoadsItsScene() {
        Host.Play("Tutorial_Scene");
        Do("wait 6.1");
        Place("Player", -12);
        Do("hold D 0.2");
        Assert.True(Host.Find("Press E").activeSelf);
        Do("hold D 0.2");
        Assert.False(Host.Find("Press E").activeSelf);
        Do("hold A 0.2", "press E");
        // The heal flashes green for less than 0.4 s, and the plant is removed.
        Assert.Equal("12", Get<TextMeshProUGUI>("Health").text);
        Assert.Equal(Color.green, Get<TextMeshProUGUI>("Health").color);
        Assert.Null(Host.Find("Plant"));
        Assert.False(Host.Find("Press E").activeSelf);
        Do("wait 0.4");
        Assert.Equal(Color.white, Get<TextMeshProUGUI>("Health").color);

        Place("Player", 14);
        Do("hold D 0.2", "press E");
        // The portal loads build index 2.
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
    }

    [Theory]
    [InlineData(0, "Yuck.")]
    [InlineData(30, "Juicy. Refreshing.")]
    [InlineData(60, "MORE! MORE! MORE!.")]
    public void EatingASpiderEyeCostsFiveSanityHealsFiveAndSpeaksByTheSanityBand(int sanityLost, string thought) {
        Host.Play("Within_Scene");
        Do("wait 6.1");
        Get<PlayerController>("Player").DecreaseSanity(sanityLost);
        // Three points kill Spider 1 outright, and it drops its eye.
        Get<Spider>("Spider 1").TakeDamage(3);
        Place("Player", 28);
        Do("wait 0.1");
        Assert.False(Host.Find("Eat Prompt").activeSelf);
        Do("hold D 0.1");
        Assert.True(Host.Find("Eat Prompt").activeSelf);
        Do("press E", "wait 0.1");
        Assert.Contains("text World Dialogue ID: -1: " + thought, log);
        Assert.Equal("15", Get<TextMeshProUGUI>("Health").text);
        Assert.Null(Host.Find("Spider Eye(Clone)"));
    }

    [Fact]
    public void AClickSendsTheRightHandThenTheLeftAndAHitDamagesPushesAndRecalls() {
        Host.Play("Within_Scene");
        Do("wait 6.1");
        Assert.Equal(X("Right Hand Anchor"), X("Right Hand"));
        Place("Player", 24);
        // The first click throws the right hand. A second click 0.05 s later throws the left.
        Do("click 30 0", "wait 0.05", "click 27 3", "wait 0.15");
        Assert.Equal("2", Get<TextMesh>("Spider 1 Health").text);
        Assert.True(X("Spider 1") > 30);
        Assert.InRange(Host.Find("Left Hand").transform.position.y, 1, 3);
        Do("wait 0.4");
        Assert.True(Get<PlayerHand>("Right Hand").isReady && Get<PlayerHand>("Left Hand").isReady);
        Assert.Equal(X("Left Hand Anchor"), X("Left Hand"));
        // The right hand keeps its throw rotation after it returns.
        Assert.NotEqual(0, Host.Find("Right Hand").transform.right.y);
        Do("click 20 0", "wait 0.3");
        Place("Spider 2", X("Right Hand"));
        Do("wait 0.05");
        Assert.Equal("3", Get<TextMesh>("Spider 2 Health").text);
    }

    [Fact]
    public void ATouchLowersHealthInRedAndAtZeroThePlayerIsFrozenCorruptedAndTheSceneReloads() {
        Host.Play("Tutorial_Scene");
        Do("wait 6.1");
        Place("Player", 6);
        Do("hold D 0.2");
        var health = Get<TextMeshProUGUI>("Health");
        Assert.Equal("5", health.text);
        Assert.Equal(Color.red, health.color);
        Do("wait 0.4");
        Assert.Equal(Color.white, health.color);
        // The second touch comes after the 1 s damage window, so it takes health to 0.
        Do("hold A 0.3", "wait 1", "hold D 0.3");
        Assert.Equal("0", health.text);
        Assert.Contains("shown Explosion(Clone)", log);
        Assert.Equal("Corrupted", Get<SpriteRenderer>("Player").sprite.name);
        var x = X("Player");
        Do("hold A 1");
        // At 0 health the player is frozen, so holding A cannot move them left.
        Assert.True(X("Player") >= x);
        Do("wait 1.9");
        // The initial load is logged once. The reload comes between 1.9 s and 2.0 s after death.
        Assert.Single(log, "scene Tutorial_Scene loaded");
        Do("wait 0.1");
        Assert.Equal(2, log.Count(l => l == "scene Tutorial_Scene loaded"));
    }

    [Fact]
    public void DamageWindows_APlayerIgnoresHitsForOneSecondAndASpiderForAFifth() {
        Host.Play("Within_Scene");
        Do("wait 6.1");
        var player = Get<PlayerController>("Player");
        // The player ignores hits for 1 s, so a hit at 0.9 s is dropped and one at 1.05 s lands.
        player.TakeDamage(5);
        Do("wait 0.9");
        player.TakeDamage(5);
        Assert.Equal("5", Get<TextMeshProUGUI>("Health").text);
        Do("wait 0.15");
        player.TakeDamage(1);
        Assert.Equal("4", Get<TextMeshProUGUI>("Health").text);

        var spider = Get<Spider>("Spider 1");
        // A spider's window is 0.2 s: a hit at 0.1 s is dropped and one at 0.25 s lands.
        spider.TakeDamage(1);
        Do("wait 0.1");
        spider.TakeDamage(1);
        Assert.Equal("2", Get<TextMesh>("Spider 1 Health").text);
        Do("wait 0.15");
        spider.TakeDamage(1);
        Assert.Equal("1", Get<TextMesh>("Spider 1 Health").text);
    }

    [Fact]
    public void AThoughtTriggerShowsItsMessageOnceOnEntryFadingInAndOut() {
        Host.Play("Tutorial_Scene");
        Do("wait 6.1");
        Place("Player", -18);
        Do("hold D 0.2", "wait 0.5");
        Assert.Contains("text World Dialogue ID: -1: (a thought)", log);
        // The trigger destroys itself after firing, so entering again shows nothing.
        Assert.Null(Host.Find("Thought Trigger"));
        Do("wait 4");
        Assert.Contains("faded World Dialogue ID: -1", log);
        Do("hold A 0.3", "hold D 0.3", "wait 1");
        Assert.Single(log, "text World Dialogue ID: -1: (a thought)");
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void TheDelayTriggerFreezesThePlayerOnceForItsDurationButADebugPlayerPasses(bool debug) {
        Host.Play("Tutorial_Scene");
        Do("wait 6.1");
        Get<PlayerController>("Player").isDebug = debug;
        Place("Player", -14.5f);
        Do("hold D 0.1");
        var x = X("Player");
        Do("hold D 0.9");
        Assert.Equal(debug, X("Player") > x);
        // A debug player passes through, which leaves the trigger in place.
        Assert.Equal(debug, Host.Find("Delay Trigger") != null);
        Do("hold D 0.2");
        Assert.True(X("Player") > x);
    }

    [Fact]
    public void TheCameraFollowsWithLagAndHoldsOutsideItsBandUntilReset() {
        Host.Play("Within_Scene");
        Do("wait 6.1", "hold A 0.5");
        var eye = Host.Find("Main Camera").transform;
        Assert.InRange(eye.position.x, -3.9f, -0.1f);
        // The camera keeps z = -5.
        Assert.Equal(-5, eye.position.z);
        var camera = Get<CameraController>("Main Camera");
        camera.SetCameraMin(-6);
        camera.SetCameraMax(20);
        Do("hold A 1", "wait 8");
        // Held at the -6 limit, allowing for lag.
        Assert.InRange(eye.position.x, -6.1f, -5.5f);
        camera.ResetToDefault();
        // The defaults are -40 and 1000.
        Assert.Equal((-40f, 1000f), (camera.minX, camera.maxX));
        Do("wait 8");
        Assert.Equal(X("Player"), eye.position.x, 1);
    }
}
