/*
 * Builds a scene in code with one WorldDialogueController and checks that it reacts only to a
 * passage event carrying its own ID. After that event the text fades in once its delay has passed,
 * then the object is deactivated.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class WorldDialogueTests : PlayTest {
    [Fact]
    public void PassageFadesTheDialogueWithItsIdInAndOut() {
        WorldDialogueController dialogue = null;
        Host.AddScene("Dialogue", () => {
            var g = new GameObject("Dialogue");
            dialogue = g.AddComponent<WorldDialogueController>();
            dialogue.textMesh = g.AddComponent<TextMesh>();
            dialogue.textMesh.text = "hello";
            dialogue.textMesh.color = new Color(1, 1, 1, 0);
            dialogue.ID = 3;
            dialogue.delay = 0.5f;
            dialogue.duration = 1;
        });
        Host.Play("Dialogue");

        // ID 4 does not match the dialogue's ID 3, so the text stays transparent.
        WorlDialogueEventSystem.CallOnPlayerPassage(4);
        Host.Run(2);
        Assert.Equal(0, dialogue.textMesh.color.a);
        WorlDialogueEventSystem.CallOnPlayerPassage(3);
        // At 0.4 s the 0.5 s delay has not yet passed, and by 0.9 s the text is fully shown.
        Host.Run(0.4f);
        Assert.Equal(0, dialogue.textMesh.color.a);
        Host.Run(0.5f);
        Assert.True(dialogue.textMesh.color.a >= 1);
        // About 1.1 s later, past the 1 s duration, the object is inactive.
        Host.Run(1.1f);
        Assert.False(dialogue.gameObject.activeSelf);
        // The log must hold exactly these four entries in this order, so any extra entry fails the
        // test.
        Assert.Equal(new[] { "scene Dialogue loaded", "text World Dialogue ID: 3: hello", "faded World Dialogue ID: 3", "hidden World Dialogue ID: 3" }, log);
    }
}
