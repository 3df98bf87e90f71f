/*
 * Checks the hub terminal. Loading Computer_Menu_Scene additively runs the handler set up in the
 * constructor, which builds the menu objects and ComputerMenu and records every loaded scene name.
 * The menu takes missions, player 2's connection and rewards from the shared DataTransfer, and it
 * frees the GameLogics player when it closes. Tests drive it through public methods, Cancel and
 * controller presses, and button clicks. They then check which group is active, the list entries,
 * texts and scene loads.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class TerminalTests : Stage
{
    readonly List<string> loaded = new List<string>();
    readonly DataTransfer dt;
    readonly GameLogics game;
    ComputerMenu menu;
    /// <summary>
    /// The mission list. Its Survival Entry child is made first, yet the missions the menu adds end
    /// up ahead of it, as Entries shows.
    /// </summary>
    Transform list;

    public TerminalTests() : base("Hub Day 3")
    {
        dt = Build.DataTransfer(3, 1);
        game = Build.Object("Game", "Game").Activate().AddComponent<GameLogics>();
        SceneManager.sceneLoaded += (scene, mode) =>
        {
            loaded.Add(scene.name);
            if (scene.name == "Computer_Menu_Scene")
            {
                Build.Object("EventSystem").Activate().AddComponent<EventSystem>();
                GameObject menuObject = Build.Object("Computer Menu");
                menuObject.AddComponent<LevelManager>();
                GameObject connect = Build.Object("ConnectGroup", parent: menuObject);
                list = Build.Object("Content", parent: Build.Object("Scroll", parent: connect)).transform;
                Build.Object("Survival Entry", parent: list.gameObject);
                // Prefab for each mission row: an Image for the level picture and a Button whose
                // Text, at child 0 and then child 0, carries the mission name.
                GameObject question = Build.Object("Question", prefab: true);
                question.AddComponent<Image>();
                Build.Object("Text", parent: Build.Object("Button", parent: question).Activate().Add<Button>().gameObject).AddComponent<Text>();
                menu = menuObject.Add<ComputerMenu>(m =>
                {
                    m.levelmanager = menuObject.GetComponent<LevelManager>();
                    m.eventSystem = GameObject.Find("EventSystem");
                    m.ConnectGroup = connect;
                    m.QuestionPrefab = question;
                    // Row n uses ImageLevel[n + 1], so Mission 2 at row 1 shows Level 2.
                    m.ImageLevel = Enumerable.Range(0, 7).Select(i => new Sprite { name = "Level " + i }).ToArray();
                    m.MissionButtonGO = Build.Object("Start Mission", parent: menuObject).AddComponent<Button>();
                });
                // Supplies the menu groups and texts not set above, each as a child named after
                // its field.
                Fill(menu, menuObject);
                menuObject.Activate();
            }
        };
    }

    void Open()
    {
        // Additive, so the hub scene stays underneath. Three frames let the menu load and start.
        SceneManager.LoadScene("Computer_Menu_Scene", LoadSceneMode.Additive);
        Host.Step(3);
    }

    string[] Entries => list.Cast<Transform>().Select(t => t.name).ToArray();

    GameObject[] Groups => new[] { menu.MainMenuGroup, menu.ConnectGroup, menu.UpgradeGroup, menu.MissionDescriptionGroup, menu.OptionsGroup, menu.VideoOptionsGroup, menu.AudioOptionsGroup, menu.CreditsGroup, menu.ControlsGroup, menu.QuitGroup };

    /// <summary>
    /// Passes only when exactly the given group is active among the ten.
    /// </summary>
    void Shows(GameObject group) => Assert.Equal(Groups.Select(g => g == group), Groups.Select(g => g.activeSelf));

    [Fact]
    public void ListsTheDaysMissionsShowsEachScreenAndCancelClosesTheTerminal()
    {
        dt.SetNewMissionNames("Mission 3");
        game.SetStopPlayer(true);
        Open();
        Assert.Equal("Computer_Menu_Scene", SceneManager.GetActiveScene().name);
        Assert.Equal(new[] { "Mission 1", "Mission 2", "Mission 3", "Survival Entry" }, Entries);
        Transform second = list.GetChild(1);
        Assert.Equal("Mission 2", second.GetChild(0).GetChild(0).GetComponent<Text>().text);
        Assert.Equal(menu.ImageLevel[2], second.GetComponent<Image>().sprite);
        Shows(menu.MainMenuGroup);
        // The save file is closed once read, so it can be written again.
        new FileStream("Save/Save Information.csv", FileMode.Open, FileAccess.ReadWrite, FileShare.None).Dispose();
        Assert.Equal(menu.MenuFirstSelected, EventSystem.current.currentSelectedGameObject);
        Assert.Equal(Music.BGMMusics[1], MusicSource.clip);

        menu.Connect();
        Host.Step();
        Shows(menu.ConnectGroup);
        menu.Upgrade();
        Press("Cancel");
        Shows(menu.ConnectGroup);
        menu.Options();
        menu.VideoOptions();
        Press("Cancel");
        Shows(menu.OptionsGroup);
        Press("Cancel");
        Shows(menu.MainMenuGroup);
        Host.Step();
        Press("Cancel");
        Host.Step();
        Assert.False(game.GetStopPlayer());
        Assert.True(menu == null);
        Assert.Null(SceneManager.GetSceneByName("Computer_Menu_Scene"));
        Assert.Equal("Hub Day 3", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void PlayerTwoConnectsAndDisconnectsAndAKnownNewMissionIsNotListedTwice()
    {
        dt.SetNewMissionNames("Mission 2");
        Open();
        Assert.Equal(new[] { "Mission 1", "Mission 2", "Survival Entry" }, Entries);
        Press("Player 1 AButton");
        Assert.False(dt.GetPlayer2Connected());
        Press("Player 2 AButton");
        Assert.True(dt.GetPlayer2Connected());
        Assert.True(menu.Player2Connected.activeSelf);
        Assert.False(menu.PressToConnectPlayer2.activeSelf);
        Press("Player 2 BButton");
        Assert.False(dt.GetPlayer2Connected());
        Assert.True(menu.PressToConnectPlayer2.activeSelf);
    }

    [Fact]
    public void TheDescriptionWiresItsStartButtonOnceAndAMissionButtonLoadsItsLevel()
    {
        Open();
        menu.SetMissionNumber(2);
        menu.MissionDescription();
        menu.MissionDescription();
        Host.Step();
        Shows(menu.MissionDescriptionGroup);
        Assert.Equal("Mission 2", menu.MissionName.text);
        Assert.Equal("Description of Mission 2", menu.MissionDescriptionText.text);
        menu.MissionButtonGO.onClick.Invoke();
        Host.Step();
        Assert.Equal(new[] { "Computer_Menu_Scene", "Level2" }, loaded);

        dt.SetMissionChosenName(null);
        Open();
        list.GetChild(0).GetChild(0).GetComponent<Button>().onClick.Invoke();
        Assert.Equal("Mission 1", dt.GetMissionChosenName());
        Host.Step();
        Assert.Equal("Level1", loaded.Last());
    }

    [Fact]
    public void AWonMissionIsRewardedOnceOnArrival()
    {
        PlayerStats stats = dt.GetPlayerStats();
        dt.FinishedMission();
        dt.SetMissionChosenName("Mission 4");
        Open();
        Assert.Equal(menuState.FinishedMission, Private<menuState>(menu, "state"));
        Assert.Equal(4, stats.UpgradePoints);
        // Unloaded so the next Open builds a new menu, which shows the reward is not given twice.
        SceneManager.UnloadSceneAsync("Computer_Menu_Scene");
        Open();
        Assert.Equal(menuState.Menu, Private<menuState>(menu, "state"));
        Assert.Equal(4, stats.UpgradePoints);
        SceneManager.UnloadSceneAsync("Computer_Menu_Scene");
        dt.FinishedMission();
        dt.SetMissionChosenName("Mission 1");
        Open();
        Assert.Equal(6, stats.UpgradePoints);
    }
}
