/*
 * Runs an in-game computer menu scene opened over a hub scene, with a main menu, mission list,
 * upgrades, options, credits and quit screens. Start finds the shared DataTransfer object, builds
 * one button per available mission from the save file and the current day, and adds any pending
 * new mission. It then opens either the finished-mission screen, adding upgrade points, or the
 * main menu. Each screen method sets the state field and queues controller selection through
 * SelectLater, and OnGUI turns that state into the active UI groups. Update lets player 2 join or
 * leave and maps Cancel to one step back, closing the scene from the main menu.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;



public class ComputerMenu : MonoBehaviour
{
    /// <summary>
    /// Current screen, read by OnGUI to pick the visible groups and by Update to choose where
    /// Cancel goes; it holds the enum's zero value until Start calls Menu or FinishMission.
    /// </summary>
    menuState state;
    /// <summary>
    /// Found by tag in Start and used throughout: it supplies mission names, descriptions, the day
    /// and the finished flag, and stores player 2's state and the chosen mission name.
    /// </summary>
    DataTransfer dt;

    public LevelManager levelmanager;

    public GameObject eventSystem;

    public GameObject EscKeyText;
    public GameObject MenuImage;

    public GameObject SurvivalPrefab;

    public Sprite[] ImageLevel;

    /// <summary>
    /// Written by the MissionDescriptionN handlers and SetMissionNumber, read by MissionDescription
    /// to fill the text and bind the play button; stays 0 until one of them runs.
    /// </summary>
    int missionNumberChosen = 0;
    /// <summary>
    /// Filled from the 'Completed Levels:' row of the save file in SettingUpLevelSelections.
    /// </summary>
    int levelsCompleted = 0;

    //Active things, set inactive stuff
    [Header("The Groups to enable or disable")]
    public GameObject MainMenuGroup;
    public GameObject ConnectGroup;
    public GameObject UpgradeGroup;
    public GameObject MissionDescriptionGroup;
    public GameObject OptionsGroup;
    public GameObject VideoOptionsGroup;
    public GameObject AudioOptionsGroup;
    public GameObject ControlsGroup;
    public GameObject CreditsGroup;
    public GameObject Lobby;
    public GameObject QuitGroup;
    public GameObject FinishedMissionGroup;

    //first buttons to select so the controllers use properly
    [Header("First Selected after previous picked")]
    public GameObject MenuFirstSelected;
    public GameObject ConnectFirstSelected;
    public GameObject UpgradeFirstSelected;
    public GameObject MissionDescriptionFirstSelected;
    public GameObject OptionsFirstSelected;
    public GameObject VideoOptionsFirstSelected;
    public GameObject AudioOptionsFirstSelected;
    public GameObject QuitFirstSelected;
    public GameObject QuestionPrefab;
    public GameObject ControlsFirstselected;
    public GameObject CreditsFirstSelected;
    public GameObject FinishedMissionFirstSelected;


    [Header("Player 2 things")]
    public GameObject Player2Connected;
    public GameObject PressToConnectPlayer2;

    //player count bool
    bool player2connected = false;


    //Text for quest descriptions
    [Header("Text for quest descriptions")]
    public Text MissionName;
    public Text MissionDescriptionText;

    //button in the description
    [Header("Button in the description")]
    public Button MissionButtonGO;


    // Start is called before the first frame update
    void Start()
    {
        //switch the scene to here
        SceneManager.SetActiveScene(SceneManager.GetSceneByName("Computer_Menu_Scene"));

        // dt must be found first, because SettingUpLevelSelections and NewMission both read
        // mission names and the day from it.
        dt = GameObject.FindGameObjectWithTag("Data Transfer").GetComponent<DataTransfer>();
        //Setup the level selections from save
        SettingUpLevelSelections();

        //check if there is a new mission
        string newMissionName = dt.GetNewMissionName();
        // An empty name means no pending mission. NewMission also skips a name that already has an
        // entry, so a mission built from the save is not added twice.
        if(newMissionName != string.Empty)
        {
            NewMission(newMissionName);
        }

        // The first child of the mission list container is moved behind the entries just
        // instantiated there, so it comes last in sibling order.
        GameObject GOToMoveDown = ConnectGroup.transform.GetChild(0).GetChild(0).GetChild(0).gameObject;

        GOToMoveDown.transform.SetAsLastSibling();

       

        // On return from a finished level, the finished screen opens and points are added;
        // MissionReward matches the mission name stored before that level loaded.
        if (dt.GetFinishedMission() == true)
        {
            FinishMission();
            MissionReward();
            
        }
        else
        {
            Menu();
        }
        // Music starts once the first screen is chosen; OnDisable fades it out again.
        ExtensionMethods.playBgm(1);
    }

    void Update()
    {
        //connection with player 2
        if (player2connected == false)
        {
            // Player 2's arrow keys or A button connect player 2. Only player 2's B button
            // disconnects.
            if (InputManager.Player2ArrowKeyPressed() == true || 
                InputManager.Player2AButton() == true)
            {
                // Both indicators are set from the one flag, so exactly one of them is active, and
                // dt gets the same value.
                player2connected = true;
                Player2Connected.SetActive(player2connected);
                PressToConnectPlayer2.SetActive(!player2connected);
                dt.SetPlayer2Connected(player2connected);
            }
        }
        else
        {
            //disconnection
            if (InputManager.Player2BButton() == true)
            {
                player2connected = false;
                Player2Connected.SetActive(player2connected);
                PressToConnectPlayer2.SetActive(!player2connected);
                dt.SetPlayer2Connected(player2connected);
            }
        }

        


        // Cancel steps back one level: from the main menu it leaves the scene, from Controls,
        // Video or Audio it returns to Options, from Upgrade or a mission description to Connect,
        // and from any other screen to the main menu.
        if (Input.GetButtonDown("Cancel"))
        {
            if (state == menuState.Menu)
            {
                GameObject.FindGameObjectWithTag("Game").GetComponent<GameLogics>().SetStopPlayer(false);

                // This scene's event system is turned off before the asynchronous unload, so it
                // takes no more input while unloading. The day's hub scene is made active again by
                // name; day 3 gives 'Hub Day 3'.
                eventSystem.SetActive(false);
                SceneManager.UnloadSceneAsync("Computer_Menu_Scene");
                SceneManager.SetActiveScene(SceneManager.GetSceneByName("Hub Day " + dt.GetDay()));
            }
            else if (state == menuState.Controls || state == menuState.VideoOptions || state == menuState.AudioOptions)
            {
                Options();
            }
            else if (state == menuState.Upgrade || state == menuState.MissionDescription)
            {
                Connect();
            }
            else
            {
                Menu();
            }
        }  
    }
    /// <summary>
    /// Runs on every GUI event, which can be several times a frame, and applies the state again
    /// each time. Each case turns on MenuImage, EscKeyText and its own group and turns most of the
    /// others off, so a state change shows up on the next GUI event.
    /// </summary>
    private void OnGUI()
    {

        switch (state)
        {
            case menuState.Menu:
             
                //turn on
                MenuImage.SetActive(true);
                EscKeyText.SetActive(true);
                MainMenuGroup.SetActive(true);

                //turn off
                ConnectGroup.SetActive(false);
                UpgradeGroup.SetActive(false);
                MissionDescriptionGroup.SetActive(false);
                OptionsGroup.SetActive(false);
                VideoOptionsGroup.SetActive(false);
                AudioOptionsGroup.SetActive(false);
                CreditsGroup.SetActive(false);
                ControlsGroup.SetActive(false);
                QuitGroup.SetActive(false);
                
                break;

            case menuState.Connect:

                //turn on
                MenuImage.SetActive(true);
                EscKeyText.SetActive(true);
                ConnectGroup.SetActive(true);

                //turn off
                MainMenuGroup.SetActive(false);
                UpgradeGroup.SetActive(false);
                MissionDescriptionGroup.SetActive(false);
                OptionsGroup.SetActive(false);
                VideoOptionsGroup.SetActive(false);
                AudioOptionsGroup.SetActive(false);
                CreditsGroup.SetActive(false);
                ControlsGroup.SetActive(false);
                QuitGroup.SetActive(false);
                
                break;

            case menuState.Upgrade:

                //turn on
                MenuImage.SetActive(true);
                EscKeyText.SetActive(true);
                UpgradeGroup.SetActive(true);

                //turn off
                MainMenuGroup.SetActive(false);
                ConnectGroup.SetActive(false);
                MissionDescriptionGroup.SetActive(false);
                OptionsGroup.SetActive(false);
                VideoOptionsGroup.SetActive(false);
                AudioOptionsGroup.SetActive(false);
                CreditsGroup.SetActive(false);
                ControlsGroup.SetActive(false);
                QuitGroup.SetActive(false);
                
                break;

            case menuState.MissionDescription:

                //turn on
                MenuImage.SetActive(true);
                EscKeyText.SetActive(true);
                MissionDescriptionGroup.SetActive(true);

                //turn off
                MainMenuGroup.SetActive(false);
                ConnectGroup.SetActive(false);
                UpgradeGroup.SetActive(false);
                OptionsGroup.SetActive(false);
                VideoOptionsGroup.SetActive(false);
                AudioOptionsGroup.SetActive(false);
                CreditsGroup.SetActive(false);
                ControlsGroup.SetActive(false);
                
                break;

            case menuState.Options:

                //turn on
                MenuImage.SetActive(true);
                EscKeyText.SetActive(true);
                OptionsGroup.SetActive(true);

                //turn off
                MainMenuGroup.SetActive(false);
                ConnectGroup.SetActive(false);
                UpgradeGroup.SetActive(false);
                MissionDescriptionGroup.SetActive(false);
                VideoOptionsGroup.SetActive(false);
                AudioOptionsGroup.SetActive(false);
                CreditsGroup.SetActive(false);
                ControlsGroup.SetActive(false);
                QuitGroup.SetActive(false);
                
                break;

            case menuState.VideoOptions:

                //turn on
                MenuImage.SetActive(true);
                EscKeyText.SetActive(true);
                VideoOptionsGroup.SetActive(true);

                //turn off
                MainMenuGroup.SetActive(false);
                ConnectGroup.SetActive(false);
                UpgradeGroup.SetActive(false);
                MissionDescriptionGroup.SetActive(false);
                OptionsGroup.SetActive(false);
                AudioOptionsGroup.SetActive(false);
                CreditsGroup.SetActive(false);
                ControlsGroup.SetActive(false);
                QuitGroup.SetActive(false);
                
                break;


            case menuState.AudioOptions:

                //turn on
                MenuImage.SetActive(true);
                EscKeyText.SetActive(true);
                AudioOptionsGroup.SetActive(true);

                //turn off
                MainMenuGroup.SetActive(false);
                ConnectGroup.SetActive(false);
                UpgradeGroup.SetActive(false);
                MissionDescriptionGroup.SetActive(false);
                OptionsGroup.SetActive(false);
                VideoOptionsGroup.SetActive(false);
                CreditsGroup.SetActive(false);
                ControlsGroup.SetActive(false);
                QuitGroup.SetActive(false);

                break;

            case menuState.Credits:

                //turn on
                MenuImage.SetActive(true);
                EscKeyText.SetActive(true);
                CreditsGroup.SetActive(true);

                //turn off
                MainMenuGroup.SetActive(false);
                ConnectGroup.SetActive(false);
                UpgradeGroup.SetActive(false);
                MissionDescriptionGroup.SetActive(false);
                OptionsGroup.SetActive(false);
                VideoOptionsGroup.SetActive(false);
                AudioOptionsGroup.SetActive(false);
                ControlsGroup.SetActive(false);
                QuitGroup.SetActive(false);

                break;

            case menuState.Controls:

                //turn on
                MenuImage.SetActive(true);
                EscKeyText.SetActive(true);
                ControlsGroup.SetActive(true);

                //turn off
                MainMenuGroup.SetActive(false);
                ConnectGroup.SetActive(false);
                UpgradeGroup.SetActive(false);
                MissionDescriptionGroup.SetActive(false);
                OptionsGroup.SetActive(false);
                VideoOptionsGroup.SetActive(false);
                AudioOptionsGroup.SetActive(false);
                CreditsGroup.SetActive(false);
                QuitGroup.SetActive(false);

                break;

            case menuState.Quit:
                //Turn on
                MenuImage.SetActive(true);
                EscKeyText.SetActive(true);
                MainMenuGroup.SetActive(false);
                ConnectGroup.SetActive(false);
                UpgradeGroup.SetActive(false);
                OptionsGroup.SetActive(false);
                VideoOptionsGroup.SetActive(false);
                AudioOptionsGroup.SetActive(false);
                CreditsGroup.SetActive(false);
                ControlsGroup.SetActive(false);
                QuitGroup.SetActive(true);
                break;

            // Nothing is toggled for this state, so each group keeps the active state it had when
            // FinishMission was called.
            case menuState.FinishedMission:


                break;


            default:
                break;
        }
    }

    /// <summary>
    /// Builds the mission list: it reads the save file, always adds mission 1, and then adds
    /// missions 2 up to the day before the current one. Each entry gets a sprite, a name, a label
    /// and a button that loads its level.
    /// </summary>
    void SettingUpLevelSelections()
    {
        //Read from save what levels are available
        string pcsavedir = "Save/Save Information.csv";
        //We get the text from save
        StreamReader reader = new StreamReader(pcsavedir);
        string text = reader.ReadLine();

        //Going trough the save
        string plevelCheck = "Completed Levels:";

        // Reads line by line until the 'Completed Levels:' row or the end of the file, splitting
        // each line on ';'. A row 'Completed Levels:;3' gives 3, and if no row matches,
        // levelsCompleted stays 0.
        while (text != null)
        {
            //splitting text into words
            char[] charparse = { ';' };
            string[] words = text.Split(charparse);

            if (words[0] == plevelCheck)
            {
                 // A matching row without a ';' has no words[1] and throws, and a value that isn't
                 // a number makes Convert.ToInt32 throw.
                 levelsCompleted = System.Convert.ToInt32(words[1]);
                break;
            }
            text = reader.ReadLine();
        }
        reader.Close();

        //now you know what  has been completed


        //We always have level 1 there
        GameObject tempQuestion;
        // The list container is ConnectGroup's first child's first child, the same path Start and
        // NewMission use. With worldPositionStays false the clone keeps the prefab's local layout
        // under that parent.
        tempQuestion = Instantiate(QuestionPrefab, ConnectGroup.transform.GetChild(0).GetChild(0), false);

        // ImageLevel is indexed by mission number: 1 here, i in the loop and the day in
        // NewMission.
        tempQuestion.GetComponent<Image>().sprite = ImageLevel[ 1];
        // The clone and its first child take the mission name, and the grandchild, named '<name>
        // Text', shows it. NewMission compares against these clone names to find duplicates.
        tempQuestion.name = dt.GetMissionName(1);
        tempQuestion.transform.GetChild(0).name = tempQuestion.name;
        tempQuestion.transform.GetChild(0).GetChild(0).name = tempQuestion.name + " Text";
        tempQuestion.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = dt.GetMissionName(1);
        Button buttontochange = tempQuestion.transform.GetChild(0).GetComponent<Button>();

        // SetButton binds Mission1, so this button loads the level directly and doesn't open the
        // description screen.
        SetButton(buttontochange, 1);


        //Then for the levels that have been completed


        for (int i = 2; i < dt.GetDay(); i++)
        {
            // The loop runs from 2 to day - 1 and this break caps it below 5. Day 4 adds missions
            // 2 and 3, and day 8 adds 2, 3 and 4. Mission 5 only comes in through NewMission.
            if (i == 5)
            {
                break;
            }
           

            GameObject tempQuestion2 = Instantiate(QuestionPrefab, ConnectGroup.transform.GetChild(0).GetChild(0), false);
           

            tempQuestion2.name = dt.GetMissionName(i);
            tempQuestion2.GetComponent<Image>().sprite = ImageLevel[i];
            tempQuestion2.transform.GetChild(0).name = tempQuestion2.name;

            tempQuestion2.transform.GetChild(0).GetChild(0).name = tempQuestion2.name + " Text";
            tempQuestion2.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = dt.GetMissionName(i);
            Button buttontochange2 = tempQuestion2.transform.GetChild(0).GetComponent<Button>();

            SetButton(buttontochange2, i);

        }

    }

    /// <summary>
    /// Adds one entry for questname unless the list container already has a child with that name.
    /// The sprite and the button use the current day as the mission number, so on day 5 the button
    /// is bound to Mission5. A day with no case in SetButton leaves the button with no listener.
    /// </summary>
    void NewMission(string questname)
    {
        print(questname);
        for (int i = 0; i < ConnectGroup.transform.GetChild(0).GetChild(0).childCount; i++)
        {
            //Check for all the quests
            if (ConnectGroup.transform.GetChild(0).GetChild(0).GetChild(i).name == questname)
            {
                return;
            }
        }
        GameObject tempQuestion;

        tempQuestion = Instantiate(QuestionPrefab, ConnectGroup.transform.GetChild(0).GetChild(0), false);

        // Set the spot according to the day
        int day = dt.GetDay();

        tempQuestion.name = questname;
        tempQuestion.GetComponent<Image>().sprite = ImageLevel[day];
        tempQuestion.transform.GetChild(0).name = questname;
        tempQuestion.transform.GetChild(0).GetChild(0).name = tempQuestion.name + "Text";
        tempQuestion.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = questname;
        Button buttontochange = tempQuestion.transform.GetChild(0).GetComponent<Button>();

        SetButton(buttontochange, day);
    }

    /// <summary>
    /// Adds the handler that records mission number 1 to 6 first, then MissionDescription.
    /// Listeners run in the order they were added, so the number is set before the description
    /// screen reads it. Other numbers add only MissionDescription, which then shows the number
    /// chosen before.
    /// </summary>
    void SetDescriptionButton(Button button, int missionNumber)
    {
        switch (missionNumber)
        {
            case 1:
                button.onClick.AddListener(MissionDescription1);
                break;
            case 2:
                button.onClick.AddListener(MissionDescription2);
                break;
            case 3:
                button.onClick.AddListener(MissionDescription3);
                break;
            case 4:
                button.onClick.AddListener(MissionDescription4);
                break;
            case 5:
                button.onClick.AddListener(MissionDescription5);
                break;
            case 6:
                button.onClick.AddListener(MissionDescription6);
                break;

            default:
                break;
        }

        button.onClick.AddListener(MissionDescription);

    }

    /// <summary>
    /// Numbers 1 to 5 add the handler that loads that mission's level, and any other number adds
    /// nothing. Listeners pile up on repeated calls, which is why MissionDescription clears its
    /// button before calling this.
    /// </summary>
    void SetButton(Button button, int missionnumber)
    {
        switch (missionnumber)
        {
            case 1:
                button.onClick.AddListener(Mission1);
                break;
            case 2:
                button.onClick.AddListener(Mission2);
                break;
            case 3:
                button.onClick.AddListener(Mission3);
                break;
            case 4:
                button.onClick.AddListener(Mission4);
                break;
            case 5:
                button.onClick.AddListener(Mission5);
                break;

            default:
                break;
        }

    }
    /// <summary>
    /// Runs when this component is disabled, including when the scene unloads on Cancel, and fades
    /// out the music started in Start.
    /// </summary>
    public void OnDisable()
    {
        ExtensionMethods.fadeOutBgm();
    }
    /// <summary>
    /// These take no parameters, so SetDescriptionButton can add them directly as click listeners,
    /// one per mission number.
    /// </summary>
    public void MissionDescription1()
    {
        missionNumberChosen = 1;
    }
    public void MissionDescription2()
    {
        missionNumberChosen = 2;
    }
    public void MissionDescription3()
    {
        missionNumberChosen = 3;
    }
    public void MissionDescription4()
    {
        missionNumberChosen = 4;
    }
    public void MissionDescription5()
    {
        missionNumberChosen = 5;
    }
    public void MissionDescription6()
    {
        missionNumberChosen = 6;
    }


    /// <summary>
    /// The chosen name is stored before the load so that MissionReward can match it when the menu
    /// opens again after the level.
    /// </summary>
    public void Mission1()
    {
        dt.SetMissionChosenName(dt.GetMissionName(1));
        levelmanager.LoadLevel("Level1");
    }

    public void Mission2()
    {
        dt.SetMissionChosenName(dt.GetMissionName(2));
        levelmanager.LoadLevel("Level2");
    }

    public void Mission3()
    {
        dt.SetMissionChosenName(dt.GetMissionName(3));
        levelmanager.LoadLevel("Level3");
    }

    /// <summary>
    /// Missions 4 and 5 load the scenes 'Level4 or 5' and 'Level5 or 4', and MissionReward gives
    /// each of them 4 points.
    /// </summary>
    public void Mission4()
    {
        dt.SetMissionChosenName(dt.GetMissionName(4));
        levelmanager.LoadLevel("Level4 or 5");
    }

    public void Mission5()
    {
        dt.SetMissionChosenName(dt.GetMissionName(5));
        levelmanager.LoadLevel("Level5 or 4");
    }

    /// <summary>
    /// Survival uses mission name 0. MissionReward only checks names 1 to 5, so it adds no points
    /// for it.
    /// </summary>
    public void Survival()
    {
        dt.SetMissionChosenName(dt.GetMissionName(0));
        levelmanager.LoadLevel("Survival");
    }

    /// <summary>
    /// Each screen method follows the same three steps: it sets the button to select, starts
    /// SelectLater to select it, and sets state, which OnGUI turns into visible groups.
    /// </summary>
    public void Menu()
    {
        EventSystem.current.firstSelectedGameObject = MenuFirstSelected;
        StartCoroutine(SelectLater());
        state = menuState.Menu;
    }

    public void Connect()
    {
        EventSystem.current.firstSelectedGameObject = ConnectFirstSelected;
        StartCoroutine(SelectLater());
        state = menuState.Connect;
    }

    public void Upgrade()
    {
        EventSystem.current.firstSelectedGameObject = UpgradeFirstSelected;
        StartCoroutine(SelectLater());
        state = menuState.Upgrade;
    }

    /// <summary>
    /// Also stores the mission name in dt when the screen opens, before any level loads.
    /// </summary>
    public void MissionDescription()
    {
        EventSystem.current.firstSelectedGameObject = MissionDescriptionFirstSelected;
        StartCoroutine(SelectLater());
        state = menuState.MissionDescription;

        MissionName.text = dt.GetMissionName(missionNumberChosen);
        dt.SetMissionChosenName(MissionName.text);
        MissionDescriptionText.text = dt.GetMissionDescription(missionNumberChosen);

        //remove button events before adding an event
        MissionButtonGO.onClick.RemoveAllListeners();

        // Binds the play button to the mission shown. A number outside 1 to 5, such as 6 or the
        // starting 0, leaves it with no listener.
        SetButton(MissionButtonGO, missionNumberChosen);
    }

    public void Options()
    {
        EventSystem.current.firstSelectedGameObject = OptionsFirstSelected;
        StartCoroutine(SelectLater());
        state = menuState.Options;
    }

    public void VideoOptions()
    {
        EventSystem.current.firstSelectedGameObject = VideoOptionsFirstSelected;
        StartCoroutine(SelectLater());
        state = menuState.VideoOptions;
    }

    public void AudioOptions()
    {
        EventSystem.current.firstSelectedGameObject = AudioOptionsFirstSelected;
        StartCoroutine(SelectLater());
        state = menuState.AudioOptions;
    }

    public void Credits()
    {
        EventSystem.current.firstSelectedGameObject = CreditsFirstSelected;
        StartCoroutine(SelectLater());
        state = menuState.Credits;
    }

    /// <summary>
    /// Opens the Quit screen; the application only closes through QuitGame.
    /// </summary>
    public void Disconnect()
    {
        EventSystem.current.firstSelectedGameObject = QuitFirstSelected;
        StartCoroutine(SelectLater());
        state = menuState.Quit;
    }

    public void Controls()
    {
        EventSystem.current.firstSelectedGameObject = ControlsFirstselected;
        StartCoroutine(SelectLater());
        state = menuState.Controls;
    }

    /// <summary>
    /// Sets a state for which OnGUI toggles nothing, so the visible groups stay as they were.
    /// </summary>
    public void FinishMission()
    {
        EventSystem.current.firstSelectedGameObject = FinishedMissionFirstSelected;
        StartCoroutine(SelectLater());
        state = menuState.FinishedMission;
    }
    /// <summary>
    /// Sets the same field as the MissionDescriptionN handlers, but takes the number as an
    /// argument.
    /// </summary>
    public void SetMissionNumber(int number)
    {
        missionNumberChosen = number;
    }

    /// <summary>
    /// Application.Quit has no effect inside the Unity editor, only in a built player.
    /// </summary>
    public void QuitGame()
    {
        Application.Quit();
    }

    /// <summary>
    /// Compares the mission name stored before the level with mission names 1 to 5 in order, and
    /// the first match wins. Missions 1 to 3 add 2 upgrade points and 4 and 5 add 4. Any other
    /// name, such as Survival's or an empty one, adds nothing.
    /// </summary>
    public void MissionReward()
    {
        // get mission number
        string completedMissionName = dt.GetMissionChosenName();

        PlayerStats ps = GameObject.FindGameObjectWithTag("Data Transfer").GetComponent<PlayerStats>();

        if (completedMissionName == dt.GetMissionName(1))
        {
            ps.UpgradePoints += 2;
        }
        else if (completedMissionName == dt.GetMissionName(2))
        {
            ps.UpgradePoints += 2;
        }
        else if (completedMissionName == dt.GetMissionName(3))
        {
            ps.UpgradePoints += 2;
        }
        else if (completedMissionName == dt.GetMissionName(4))
        {
            ps.UpgradePoints += 4;
        }
        else if (completedMissionName == dt.GetMissionName(5))
        {
            ps.UpgradePoints += 4;
        }
        
    }


    /// <summary>
    /// Clears the selection at once, then selects the first button one frame later. The caller sets
    /// state only after this starts and OnGUI turns on the new group later in the frame, so
    /// selecting at once could target an object that isn't active yet.
    /// </summary>
    IEnumerator SelectLater()
    {
        
        EventSystem.current.SetSelectedGameObject(null);
        //Yield to after the UI has updated
        yield return null; 
        EventSystem.current.SetSelectedGameObject(EventSystem.current.firstSelectedGameObject);
    }
}
