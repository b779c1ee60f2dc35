/*
 * Builds each scene of the game in code. Register records layers, tags and the four scenes in
 * build order, and the host calls a scene's builder when that scene loads. Each builder lays
 * objects out along the x axis with a few small makers, and it wires fields between components, so
 * a level's order of play follows its x positions. Objects passed to Prefab leave the scene and
 * wait as templates for cloning.
 */
using System.Collections.Generic;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The project settings and the scenes in build order, each built from the project's own components with the
/// values and references its scene file would hold. Art is a blank placeholder, a dialogue's text a placeholder line.
/// </summary>
public static class Scenes {
    static bool registered;

    public static void Register() {
        // A second call returns at once; otherwise AddScene would append the four scenes again.
        if (registered) return;
        registered = true;
        // Appended after the eight built-in entries, these names become layers 8 to 11 in the
        // order given.
        Host.Layers("player", "hand", "enemy", "drop");
        Host.Tags("MainCamera", "hand");
        // Build indexes follow this order: Menu is 0, Tutorial_Scene 1, Within_Scene 2 and
        // Lurker_Scene 3.
        Host.AddScene("Menu", Menu);
        Host.AddScene("Tutorial_Scene", Tutorial);
        Host.AddScene("Within_Scene", Within);
        Host.AddScene("Lurker_Scene", Lurker);
    }

    static void Menu() {
        Make("Game Manager").AddComponent<GameManager>();
        var menu = Make("Menu Manager").AddComponent<MenuManager>();
        menu.uiHelper = Make("Fade", active: false).AddComponent<Image>();
        menu.uiHelper.color = new Color(0, 0, 0, 0);
        MenuButton("Start").onClick.AddListener(menu.MoveToStartScene);
        MenuButton("Exit").gameObject.AddComponent<ExitButton>();
    }

    static void Tutorial() {
        // The tutorial runs left to right. The player starts at x -25 and passes three triggers,
        // the plant, the plant's blockade at -2, the spider at 8 and its blockade at 12, reaching
        // the portal at 16.
        Player(-25, true, true);
        Make("Tutorial Initializer").AddComponent<TutorialInitializer>().PrologueScene = Animated("Prologue", false);
        // The trigger's number 1 matches Dialogue(1, -19) below at the same x, and the plant's
        // dialogueID 2 matches Dialogue(2, -5) the same way.
        Zone<TriggerWorldDialogue>("Dialogue Trigger", -19).toTrigger = 1;
        var thought = Zone<PlayerDialogueTrigger>("Thought Trigger", -16);
        thought.message = "(a thought)";
        thought.duration = 3;
        Zone<DelayPlayerController>("Delay Trigger", -13).duration = 1;
        Zone<Plant>("Plant", -10);
        var plant = Zone<TutorialPlant>("Tutorial Plant", -5);
        plant.dialogueID = 2;
        plant.blockade = Wall("Plant Blockade", -2).AddComponent<Blockade>();
        Spider<TutorialSpider>("Tutorial Spider", 8, Eye<TutorialSpiderEye>()).blockade = Wall("Spider Blockade", 12).AddComponent<Blockade>();
        Zone<Portal>("Portal", 16).toTeleport = "Within_Scene";
        Dialogue(0, -25);
        Dialogue(1, -19);
        Dialogue(2, -5);
        Dialogue(9, 8);
    }

    static void Within() {
        // Within starts the player at 0, unable to attack and with health hidden. The spiders wait
        // to the right at 30 and 40, the spawner at -30 and the pit at -8.
        var player = Player(0, false, false);
        var intro = Make("Within Initializer").AddComponent<WithinInitializer>();
        intro.LurkerSceneUI = Animated("Scene UI", false);
        intro.lurkerDemonstration = Animated("Lurker Demonstration", true);
        Spider<Spider>("Spider 1", 30, Eye<SpiderEye>());
        Spider<Spider>("Spider 2", 40, Eye<SpiderEye>());
        var spawner = Make("Spawner", -30).AddComponent<Spawner>();
        spawner.close = Thingy("Close Thingy");
        spawner.faraway = Thingy("Far Thingy");
        spawner.speed = 1;
        var eye = Make("Eye", 5, 4).AddComponent<MoveableEye>();
        eye.target = player.transform;
        eye.eyeRadius = 0.3f;
        eye.pupil = Make("Pupil", 0, 0, eye.transform);
        var canvas = Make("Canvas").AddComponent<CanvasManager>();
        canvas.DeadScene = Animated("Dead Scene", false);
        var pit = Zone<PlayerStepEventObject>("Pit", -8);
        // The pit gets a fresh event whose one listener shows the canvas's dead scene.
        pit.option = new UnityEvent();
        pit.option.AddListener(canvas.ActivateDeadScene);
        Zone<Portal>("Portal", 60).toTeleport = "Lurker_Scene";
        Dialogue(0, 0);
    }

    static void Lurker() {
        Player(0, false, false);
        Make("Lurker Initializer").AddComponent<LurkerInitializer>().LurkerSceneUI = Animated("Scene UI", false);
        // The lurker waits at (60, 2) with its tail and claw as children. The Lurker Trigger at x
        // 20 holds the give and reject triggers, both blockages and, through them, the end screen,
        // all of which are built inactive.
        var lurker = Make("Lurker", 60, 2).AddComponent<LurkerEnemy>();
        lurker.gameObject.AddComponent<SpriteRenderer>();
        var tail = Make("Tail", 0, 0, lurker.transform).AddComponent<LineRendererController>();
        tail.target = lurker.transform;
        tail.length = 6;
        tail.segmentY = new Vector3[6];
        Make("Claw", -1, -1, lurker.transform).AddComponent<ClawLurker>();
        // The end screen starts hidden; it has a LoadMenu button and an ExitButton button as
        // children.
        var end = Make("End Scene", active: false);
        Make("Menu Button", 0, 0, end.transform).AddComponent<Button>().gameObject.AddComponent<LoadMenu>();
        Make("Exit Button", 0, -1, end.transform).AddComponent<Button>().gameObject.AddComponent<ExitButton>();
        var give = Zone<GiveTrigger>("Give Trigger", 12, false);
        give.LurkerToGo = Make("Lurker To Go", 22, 2).transform;
        give.endScene = end;
        var reject = Zone<RejectTrigger>("Reject Trigger", 30, false);
        reject.endScene = end;
        var trigger = Zone<TriggerLurker>("Lurker Trigger", 20);
        trigger.lurker = lurker;
        trigger.targetLurkerToMove = Make("Lurker Target", 38, 2).transform;
        trigger.delay = 1;
        trigger.blockage1 = Wall("Blockage 1", 8, false);
        trigger.blockage2 = Wall("Blockage 2", 42, false);
        trigger.triggerA = give.gameObject;
        trigger.triggerB = reject.gameObject;
        trigger.minX = 10;
        trigger.maxX = 32;
        Dialogue(0, 0);
        // Dialogues 4, 5 and 6 all stand at x 20, where the Lurker Trigger is.
        foreach (var id in new[] { 4, 5, 6 }) Dialogue(id, 20);
    }

    /// <summary>The player and the camera that follows it, the same in every game scene.</summary>
    static PlayerController Player(float x, bool armed, bool healthShown) {
        var eye = Make("Main Camera");
        // The camera sits 5 units in front of the z = 0 plane at the player's x. Its MainCamera
        // tag is what lets Camera.main find it.
        eye.transform.position = new Vector3(x, 0, -5);
        eye.tag = "MainCamera";
        eye.AddComponent<Camera>();
        var camera = eye.AddComponent<CameraController>();
        camera.minX = -40;
        camera.maxX = 1000;
        var g = Make("Player", x);
        camera.target = g.transform;
        // Layer numbers come from the names Register added, so Register must run before any
        // builder.
        g.layer = LayerMask.NameToLayer("player");
        g.AddComponent<Rigidbody2D>();
        g.AddComponent<SpriteRenderer>();
        Box(g, 1, 2, false);
        var player = g.AddComponent<PlayerController>();
        player.velocity = 8;
        player.healthProperties = new EntityHealthProperties { maxHealth = 10, currentHealth = 10 };
        player.canAttack = armed;
        player.handMaxRadius = 6;
        player.healthUI = Make("Health", active: healthShown).AddComponent<TextMeshProUGUI>();
        player.InteractionDisplayer = Make("Press E", 0, 1.5f, g.transform, false);
        // The player's own dialogue has ID -1 and rides 3 units above the player as a child.
        player.dialogueController = Dialogue(-1, 0, g.transform);
        // The explosion is built and then taken out of the scene as a template.
        player.explosion = Prefab(Make("Explosion"));
        player.corruptedSprite = new Sprite { name = "Corrupted" };
        player.rightHand = Hand("Right Hand", 0.8f, g);
        player.leftHand = Hand("Left Hand", -0.8f, g);
        return player;
    }

    /// <summary>Each hand rests on an anchor of its own; both start hidden until the player can attack.</summary>
    static PlayerHand Hand(string name, float x, GameObject player) {
        // Hands start inactive. Each hand's anchor is a separate, active child of the player at
        // the same offset, 0.8 to the right or left.
        var g = Make(name, x, 0, player.transform, false);
        g.layer = LayerMask.NameToLayer("hand");
        g.tag = "hand";
        Box(g, 0.5f, 0.5f, true);
        var hand = g.AddComponent<PlayerHand>();
        hand.refa = Make(name + " Anchor", x, 0, player.transform);
        return hand;
    }

    static T Spider<T>(string name, float x, GameObject drop) where T : Spider {
        var g = Make(name, x);
        g.layer = LayerMask.NameToLayer("enemy");
        var body = g.AddComponent<Rigidbody2D>();
        body.mass = 10;
        body.drag = 10;
        Box(g, 1, 1, true);
        var spider = g.AddComponent<T>();
        // The field is looked up on Spider itself, not on T, because reflection on a derived type
        // does not return a base class's private fields.
        typeof(Spider).GetField("healthProperties", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(spider, new EntityHealthProperties { maxHealth = 3 });
        spider.riggy = body;
        spider.minSpeed = 2;
        spider.spriteRenderer = g.AddComponent<SpriteRenderer>();
        spider.spriteRenderer.color = Color.black;
        spider.hurtDialogue = ScriptableObject.CreateInstance<DialogueStructure>();
        spider.hurtDialogue.dialogues = new List<string> { "(a hurt line)", "(another hurt line)" };
        spider.healthVisual = Make(name + " Health", 0, 1, g.transform).AddComponent<TextMesh>();
        spider.thought = Make(name + " Thought", 0, 2, g.transform, false).AddComponent<TextMesh>();
        spider.bloodSplash = Prefab(Make("Blood Splash"));
        spider.drop = drop;
        return spider;
    }

    /// <summary>The eye rests on the "drop" layer, which the player passes through; its reach is a trigger beside it.</summary>
    static GameObject Eye<T>() where T : SpiderEye {
        // The returned root is the template a spider drops. Each call builds a separate one, so no
        // two spiders share a drop.
        var g = Make("Spider Eye");
        g.layer = LayerMask.NameToLayer("drop");
        Box(g, 0.5f, 0.5f, false);
        var reach = Make("Eye Reach", 0, 0, g.transform);
        Box(reach, 2, 2, true);
        var eye = reach.AddComponent<T>();
        eye.parent = g;
        eye.kappa = Make("Eat Prompt", 0, 1, reach.transform, false);
        return Prefab(g);
    }

    static ThingyMachiny Thingy(string name) {
        var g = Make(name);
        g.AddComponent<SpriteRenderer>();
        // The object leaves the scene before its ThingyMachiny is added. The component still
        // belongs to the template, and the spawner reaches the template through it.
        Prefab(g);
        return g.AddComponent<ThingyMachiny>();
    }

    static WorldDialogueController Dialogue(int id, float x, Transform parent = null) {
        var g = Make("Dialogue", x, 3, parent);
        var dialogue = g.AddComponent<WorldDialogueController>();
        dialogue.ID = id;
        dialogue.delay = 0.5f;
        dialogue.duration = 3;
        dialogue.textMesh = g.AddComponent<TextMesh>();
        // Nothing is logged while building, and the zero alpha then hides the text. The line
        // reaches the log only once something raises the alpha.
        dialogue.textMesh.text = $"(dialogue {id})";
        dialogue.textMesh.color = new Color(1, 1, 1, 0);
        return dialogue;
    }

    static Button MenuButton(string name) {
        var g = Make(name);
        g.AddComponent<AudioSource>();
        g.AddComponent<ButtonAddon>();
        // No Button is added here; the one returned is looked up after ButtonAddon has been added.
        return g.GetComponent<Button>();
    }

    /// <summary>A trigger the player walks into, as most of the levels' props are.</summary>
    static T Zone<T>(string name, float x, bool active = true) where T : Component {
        var g = Make(name, x, 0, null, active);
        // Each zone is a 1 by 4 trigger at y 0, the same size as a wall.
        Box(g, 1, 4, true);
        return g.AddComponent<T>();
    }

    static GameObject Wall(string name, float x, bool active = true) {
        var g = Make(name, x, 0, null, active);
        g.AddComponent<SpriteRenderer>();
        Box(g, 1, 4, false);
        return g;
    }

    static GameObject Animated(string name, bool active) {
        var g = Make(name, active: active);
        g.AddComponent<Animator>();
        return g;
    }

    static GameObject Prefab(GameObject g) {
        Host.Prefab(g);
        return g;
    }

    static GameObject Make(string name, float x = 0, float y = 0, Transform parent = null, bool active = true) {
        var g = new GameObject(name);
        g.transform.parent = parent;
        // The parent is set first, so x and y are local to it; with no parent they are world
        // coordinates.
        g.transform.localPosition = new Vector3(x, y);
        // Activation comes last. An inactive object is still built and listed, but it is not
        // awoken when the scene loads.
        g.SetActive(active);
        return g;
    }

    static void Box(GameObject g, float width, float height, bool trigger) {
        var box = g.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = trigger;
    }
}
