/*
 * Drives the dialogue box through whole conversations in the Hub Day 3 scene. A trigger starts a
 * dialogue, the test steps until each line is fully typed, and then presses interact or answers a
 * choice. The constructor sets up the transferred data, the game logic that can stop the player,
 * the box and its text, and a player whose movement script is disabled but counts rock pets up to
 * 3.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DialogueTests : Stage
{
    readonly GameLogics game;
    readonly DialogueScript box;
    readonly Text text;

    public DialogueTests() : base("Hub Day 3")
    {
        Build.DataTransfer(3, 1);
        game = Build.Object("Game", "Game").Activate().AddComponent<GameLogics>();
        box = DialogueBox();
        text = box.GetComponent<Text>();
        GameObject player = Build.Object("Player").Activate();
        player.Add<PlayerMovement3D>(p => { p.enabled = false; p.maxPetCount = 3; });
        Host.Step();
    }

    static DialogueTrigger Trigger(Dialogue dialogue) => Build.Object("Speaker").Activate().Add<DialogueTrigger>(t => t.dialogue = dialogue);

    /// <summary>
    /// Waits up to 100 steps for the whole line to be typed.
    /// </summary>
    void TypeOut(string line)
    {
        StepUntil(() => text.text == line, 100);
    }

    [Fact]
    public void LinesAreTypedALetterAtATimeAndTheLastReleasesThePlayer()
    {
        game.SetStopPlayer(true);
        Trigger(new Dialogue { name = "Rock", sentences = new[] { "Hi", "Bye" } }).TriggerDialogue();
        // The speaker's name goes to the first child of the box's parent.
        Assert.Equal("Rock", box.transform.parent.GetChild(0).GetComponent<Text>().text);
        // Each letter takes three steps: "H" after three and "Hi" after six.
        Host.Step(3);
        Assert.Equal("H", text.text);
        Host.Step(3);
        Assert.Equal("Hi", text.text);
        // Interact clears the text before the next line is typed.
        Press("Player 1 KInteract");
        Assert.Equal(string.Empty, text.text);
        TypeOut("Bye");
        Assert.True(game.GetStopPlayer());
        // Interact on the last line empties the box within 10 steps and lets the player move
        // again.
        Press("Player 1 KInteract");
        Host.Step(10);
        Assert.Equal(string.Empty, text.text);
        Assert.False(game.GetStopPlayer());
    }

    [Fact]
    public void AChoiceShowsItsButtonsAndYesOrNoGoToTheirAnswers()
    {
        Dialogue question = new Dialogue { name = "Rock", choice = true, sentences = new[] { "Ready?" }, yesSentences = new[] { "Go!" }, noSentences = new[] { "Later." } };
        Trigger(question).TriggerDialogue();
        TypeOut("Ready?");
        Host.Step();
        // The choice buttons appear one step after the question is typed; Yes hides them, and the
        // yes answers follow.
        Assert.True(box.ChoiceCanvas.activeSelf);
        box.Yes(1);
        Assert.False(box.ChoiceCanvas.activeSelf);
        TypeOut("Go!");
        Press("Player 1 KInteract");
        Host.Step(10);
        Assert.Equal(string.Empty, text.text);
        Assert.False(box.ChoiceCanvas.activeSelf);
    }

    [Fact]
    public void PettingARockCountsUpToTheMaxAndDecliningGoesToTheNoAnswer()
    {
        Dialogue rock = new Dialogue { name = "Pet Rock", choice = true, petRock = true, sentences = new[] { "Pet me?" }, yesSentences = new[] { "Purr 1", "Purr 2", "Purr 3" }, noSentences = new[] { "Sad rock." } };
        DialogueTrigger trigger = Trigger(rock);
        PlayerMovement3D player = GameObject.Find("Player").GetComponent<PlayerMovement3D>();
        // Four yes answers leave the count at 3. The purr shown follows the count, so the fourth
        // pet repeats "Purr 3".
        for (int pet = 1; pet <= 4; pet++)
        {
            trigger.TriggerDialogue();
            TypeOut("Pet me?");
            box.Yes(1);
            TypeOut("Purr " + System.Math.Min(pet, 3));
            Press("Player 1 KInteract");
            Host.Step();
        }
        Assert.Equal(3, player.GetPetRockCount());
        trigger.TriggerDialogue();
        TypeOut("Pet me?");
        // Answering no shows the no line and leaves the count unchanged.
        box.No(1);
        TypeOut("Sad rock.");
        Assert.Equal(3, player.GetPetRockCount());
    }
}
