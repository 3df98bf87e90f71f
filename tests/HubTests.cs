/*
 * Tests the 3D and 2D hub scenes: day bookkeeping, pet-rock pruning, walking, the chair, phone,
 * tablet and computer interactions, and the rock shaker. The constructor starts the stage in the
 * scene named Hub Day 3, records each load with its mode, clears the previous scene name and adds
 * the GameLogics object whose stop-player flag several tests read. Item builds an object with a
 * Trigger-tagged collider child first and the named children after it, so child indexes in the
 * tests count that trigger as index 0. Player builds the phone and a rotated rig holding the 3D
 * player.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class HubTests : Stage
{
    readonly List<string> loaded = new List<string>();
    readonly DataTransfer dt;
    readonly GameLogics game;

    public HubTests() : base("Hub Day 3")
    {
        SceneManager.sceneLoaded += (scene, mode) => loaded.Add(scene.name + " " + mode);
        dt = Build.DataTransfer(3, 1);
        // Cleared so the test can see the hub write its own name, Hub Day 3, as the previous
        // scene.
        dt.SetPreviousSceneName(null);
        game = Build.Object("Game", "Game").Activate().AddComponent<GameLogics>();
    }

    /// <summary>
    /// Materials get only names, because the tests compare renderer slots by material name.
    /// </summary>
    static Material[] Materials(params string[] names) => names.Select(n => new Material(new Shader()) { name = n }).ToArray();

    static GameObject Item(string name, out Collider trigger, params string[] children)
    {
        GameObject item = Build.Object(name);
        trigger = Build.Object(name + " Trigger", "Trigger", item).AddComponent<Collider>();
        foreach (string child in children)
        {
            Build.Object(child, parent: item);
        }
        return item;
    }

    /// <summary>
    /// The third slot, named Screen, is the one the phone and tablet tests read after an
    /// interaction.
    /// </summary>
    static MeshRenderer Screen(GameObject item, string child) =>
        item.transform.Find(child).gameObject.Add<MeshRenderer>(m => m.materials = Materials("Body", "Frame", "Screen"));

    PlayerMovement3D Player(out Collider phoneTrigger)
    {
        GameObject phone = Item("Phone", out phoneTrigger, "Screen", "Mission 3", "Unread");
        Screen(phone, "Screen");
        phone.Add<Phone>(p => p.mat = Materials("Read", "Unread"));
        phone.Add<DialogueTrigger>(d => d.dialogue = new Dialogue { name = "Phone", sentences = new[] { "New mission!" } });
        phone.Activate();
        GameObject rig = Build.Object("Player Rig");
        // A rig turned 90 degrees about the up axis maps local +X to world −Z, so a positive
        // horizontal input is expected to move the player to (0, 0, −1).
        rig.transform.rotation = Quaternion.AngleAxis(90, Vector3.up);
        rig.AddComponent<Animator>();
        GameObject player = Build.Object("Player", parent: rig);
        player.AddComponent<Rigidbody>();
        player.AddComponent<Animator>();
        // The interactable prefab is what the chair test later finds cloned under the chair.
        PlayerMovement3D movement = player.Add<PlayerMovement3D>(p => { p.interactable = Build.Object("Interactable", prefab: true); p.speed = 5; p.maxPetCount = 3; });
        rig.Activate();
        Host.Step();
        return movement;
    }

    static void Interact() => Press("Player 1 KInteract");

    [Fact]
    public void TheHubSetsTheDayKeepsOneRockWalksAndOpensTheTerminalAtTheChair()
    {
        // Three rocks exist before the hub starts, and the hub is expected to leave only one.
        for (int i = 0; i < 3; i++)
        {
            Build.Object("Pet Rock " + i, "Pet Rock").Activate();
        }
        PlayerMovement3D player = Player(out _);
        GameObject chair = Item("Computer Chair", out Collider chairTrigger).Activate();
        Assert.Equal(3, dt.GetDay());
        Assert.Equal("Hub Day 3", dt.GetPreviousSceneName());
        Assert.Equal(1, Count("Pet Rock"));

        Input.SetAxis("Player 1 KHorizontal", 1);
        Host.Step(10);
        Assert.Equal(new Vector3(0, 0, -1), player.transform.position);
        Assert.True(player.GetComponent<Animator>().GetBool("IsWalking"));
        Input.SetAxis("Player 1 KHorizontal", 0);
        Host.Step();
        Assert.False(player.GetComponent<Animator>().GetBool("IsWalking"));

        // Entering the chair trigger adds an Interactable clone as the chair's second child, after
        // its trigger. Interact then stops the player and loads the computer menu additively, and
        // leaving the trigger removes the clone.
        player.gameObject.SendMessage("OnTriggerEnter", chairTrigger);
        Assert.Equal("Interactable(Clone)", chair.transform.GetChild(1).name);
        Interact();
        Host.Step();
        Assert.True(game.GetStopPlayer());
        Assert.Equal(new[] { "Computer_Menu_Scene Additive" }, loaded);
        player.gameObject.SendMessage("OnTriggerExit", chairTrigger);
        Host.Step();
        Assert.Equal(1, chair.transform.childCount);
    }

    [Fact]
    public void ThePhoneHidesItsUnreadMarkerRecordsTheMissionAndStartsItsDialogue()
    {
        // Child 3 is the Unread marker and child 1 the Screen, since Item puts the trigger first.
        // Staying in the trigger hides the marker and leaving shows it again while the phone is
        // unread. Interacting keeps it hidden, puts Read in the screen slot, stores Mission 3 as
        // the new mission and shows the dialogue name.
        DialogueScript dialogue = DialogueBox();
        PlayerMovement3D player = Player(out Collider phoneTrigger);
        GameObject phone = GameObject.Find("Phone");
        player.gameObject.SendMessage("OnTriggerEnter", phoneTrigger);
        player.gameObject.SendMessage("OnTriggerStay", phoneTrigger);
        Assert.False(phone.transform.GetChild(3).gameObject.activeSelf);
        player.gameObject.SendMessage("OnTriggerExit", phoneTrigger);
        Assert.True(phone.transform.GetChild(3).gameObject.activeSelf);
        Host.Step();
        player.gameObject.SendMessage("OnTriggerEnter", phoneTrigger);
        Interact();
        Assert.False(phone.transform.GetChild(3).gameObject.activeSelf);
        Assert.Equal("Read", phone.transform.GetChild(1).GetComponent<MeshRenderer>().materials[2].name);
        Assert.Equal("Mission 3", dt.GetNewMissionName());
        Assert.Equal("Phone", dialogue.transform.parent.GetChild(0).GetComponent<UnityEngine.UI.Text>().text);
    }

    [Fact]
    public void TheTabletLightsUpUntilTheNextPress()
    {
        PlayerMovement3D player = Player(out _);
        GameObject tablet = Item("Tablet", out Collider tabletTrigger, "Screen");
        // Moves the trigger last, so the Screen child becomes child 0 and the trigger child 1.
        tablet.transform.GetChild(0).SetAsLastSibling();
        Animator animator = tablet.AddComponent<Animator>();
        tablet.Add<Tablet>(t => t.mat = Materials("Black", "Lit"));
        MeshRenderer screen = Screen(tablet, "Screen");
        tablet.Activate();
        player.gameObject.SendMessage("OnTriggerEnter", tabletTrigger);
        // The first press starts the interaction and stops the player while the screen slot stays
        // Black. A press on a later frame ends the interaction and frees the player.
        Interact();
        Assert.True(animator.GetBool("IsInteracting"));
        Assert.True(game.GetStopPlayer());
        Assert.Equal("Black", screen.materials[2].name);
        Host.Step();
        Interact();
        Assert.False(animator.GetBool("IsInteracting"));
        Assert.False(game.GetStopPlayer());
    }

    [Fact]
    public void TheFlatHubPlayerWalksWhenFreeAndOpensTheTerminalAtTheComputer()
    {
        // At speed 5 the flat player moves one unit in ten steps and stays put while the stop flag
        // is set. Holding interact inside the Computer trigger stops the player, hides the event
        // system and loads the computer menu additively.
        GameObject eventSystem = Build.Object("EventSystem").Activate();
        GameObject player = Build.Object("Player");
        player.AddComponent<Rigidbody2D>();
        player.Add<PlayerMovement>(p => { p.animator = player.AddComponent<Animator>(); p.eventSystem = eventSystem; p.speed = 5; });
        player.Activate();
        Collider2D computer = Build.Object("Computer Trigger", "Trigger", Build.Object("Computer").Activate()).AddComponent<BoxCollider2D>();
        Host.Step();
        Input.SetAxis("Player 1 KHorizontal", 1);
        Host.Step(10);
        Assert.Equal(1, player.transform.position.x, 4);
        game.SetStopPlayer(true);
        Host.Step(10);
        Assert.Equal(1, player.transform.position.x, 4);
        game.SetStopPlayer(false);
        Input.SetAxis("Player 1 KHorizontal", 0);

        Input.SetButton("Player 1 KInteract", true);
        Host.Step();
        player.SendMessage("OnTriggerStay2D", computer);
        Host.Step();
        Assert.True(game.GetStopPlayer());
        Assert.False(eventSystem.activeSelf);
        Assert.Equal(new[] { "Computer_Menu_Scene Additive" }, loaded);
    }

    [Fact]
    public void TheRockSpawnsAtOneOfItsPointsAndPlayerTwoShakesItFasterEachPress()
    {
        // The points sit at x = 0, 10, 20 and 30. The spawn object is expected to move onto one of
        // the last three, never Point 0.
        GameObject spawn = Build.Object("Rock Spawn");
        Vector3[] points = Enumerable.Range(0, 4).Select(i =>
        {
            Transform point = Build.Object("Point " + i, parent: spawn).transform;
            point.position = new Vector3(i * 10, 0, 0);
            return point.position;
        }).ToArray();
        spawn.AddComponent<RockSpawning>();
        GameObject rock = Build.Object("Rock");
        Animator animator = rock.AddComponent<Animator>();
        rock.AddComponent<RockShake>();
        spawn.Activate();
        rock.Activate();
        Host.Step();
        Assert.Contains(spawn.transform.position, points.Skip(1));

        // Player 2's button does nothing until player 2 is marked connected. Then it plays
        // Rock_Shake at speed 1, and the next press plays Rock_ShakeX at 1.1.
        Press("Player 2 AButton");
        Assert.Null(animator.state);
        dt.SetPlayer2Connected(true);
        Press("Player 2 AButton");
        Assert.Equal("Rock_Shake", animator.state);
        Assert.Equal(1, animator.speed);
        Press(KeyCode.LeftArrow);
        Assert.Equal("Rock_ShakeX", animator.state);
        Assert.Equal(1.1f, animator.speed, 4);
    }
}
