/*
 * Types indexed dialogue lines into the attached Text one character per textSpeed interval, then
 * waits for player 1's interaction to clear the text and move on. Callers register lines and their
 * end flags by key through SetDialogue. indexDictionary selects the current line and steps by one
 * after each line unless choice mode is on. In choice mode the choice canvas appears and Yes, No
 * or SetNextDialogue set the next key instead. Finishing a line flagged as an end resets all state
 * and notifies the GameLogics object. Dialogue is a serializable holder for a conversation's
 * sentences and flags.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class DialogueScript : MonoBehaviour {
    private Dictionary<int, string> dialogueText;   //Dictionary for text
    private Dictionary<int, bool> dialogueEnd;      //Dictionary for ending dialogue function

    /// <summary>
    /// Key of the current line. It must exist in both dictionaries whenever DialogueUpdate reads
    /// it.
    /// </summary>
    private int indexDictionary;
    /// <summary>
    /// Position of the next character to type, which equals the line length once typing is
    /// finished.
    /// </summary>
    private int indexText;

    private float textTimer;

    /// <summary>
    /// When true, a finished line shows the choice canvas and continuing does not advance the key.
    /// </summary>
    private bool choiceDialogue;

    [Tooltip("The Gameobject for the buttons")]
    public GameObject ChoiceCanvas;
    [Tooltip("Preferably lesser than 0.1 second")]
    public float textSpeed;                         //Setting the dialogue text speed.
    public Button[] buttons;
    /// <summary>
    /// When set, Yes and SetNextDialogue take the next key from the player's pet-rock count, and No
    /// jumps to key -1.
    /// </summary>
    private bool petRock;
    // Use this for initialization
    void Start () {
        dialogueText = new Dictionary<int, string>();
        dialogueEnd = new Dictionary<int, bool>();
        indexDictionary = indexText = 0;
        textTimer = 0;
	}
	
	// Update is called once per frame
	void Update () {
        DialogueUpdate();
	}
    
    void DialogueUpdate()
    {
        // Nothing happens until a line is registered, and DoneDialogue empties the dictionaries,
        // which stops updates again.
        if (dialogueText.Count > 0)
        {
            if (indexText != dialogueText[indexDictionary].Length)  //Typing out the dialogue.
            {
                textTimer += Time.deltaTime;
                // At most one letter appears per frame. With textSpeed 0.05 at about 0.0167 s per
                // frame, a letter appears roughly every third or fourth frame.
                if (textTimer > textSpeed)
                {
                    textTimer = 0;
                    NextLetter(dialogueText[indexDictionary][indexText++]);
                }
            }
            else
            {
                // The choice canvas only opens for choice lines that are not flagged as an end.
                if (!ChoiceCanvas.active && choiceDialogue)    //Once finished typing...
                {
                    if (!dialogueEnd[indexDictionary])
                    {
                        ChoiceCanvas.SetActive(true);
                    }
                }
                                                              
                // Clearing the text and checking the end flag happen before the key moves, so an
                // end line finishes the dialogue instead of advancing.
                if (InputManager.Player1Interaction())    //Press to contine
                {
                    ClearText();
                    if (CheckIsDone()) { return; }
                    if (!choiceDialogue)
                    {
                        // Assumes the following line was registered under the next consecutive
                        // key.
                        indexDictionary += 1;       //Setting the next index for dictionary.
                    }
                }
            }
        }
    }

    public void ClearText()
    {
        Text _thisText = GetComponent<Text>();
        _thisText.text = string.Empty;      //Clearing the current dialogue text.
        indexText = 0;  //Setting text index back to 0.
    }
    void CompleteDialogue()
    {
        Text _thisText = GetComponent<Text>();
        _thisText.text = dialogueText[indexDictionary];     //typed out whole sentences.
    }

    void DoneDialogue()
    {
        // Resets everything so a new conversation can be registered starting from key 0.
        petRock = false;
        dialogueText.Clear();
        dialogueEnd.Clear();
        indexDictionary = indexText = 0;
        
        // Requires an object tagged Game that carries a GameLogics component.
        GameObject.FindGameObjectWithTag("Game").GetComponent<GameLogics>().OffDialogue();
    }

    void NextLetter(char newLetter)
    {
        Text _thisText = GetComponent<Text>();
        _thisText.text += newLetter;            //To append each letter
    }

    public void SetName(string objName)
    {
        // The speaker name label is the first child of this object's parent.
        transform.parent.GetChild(0).GetComponent<Text>().text = objName;
    }

    public void SetDialogue(int index, string text, bool end)
    {
        choiceDialogue = false;
        // Dictionary.Add throws on a repeated key, so keys must stay unique until DoneDialogue
        // clears them.
        dialogueText.Add(index, text);
        dialogueEnd.Add(index, end);
    }

    public void SetDialogue(bool isChoice, int index, string text, bool end)
    {
        // Choice mode is a single flag for the whole dialogue, so the most recent call decides it.
        choiceDialogue = isChoice;
        dialogueText.Add(index, text);
        dialogueEnd.Add(index, end);
    }
    //-------------------------------------------------------
    public void Yes(int nextIndex)
    {
        indexDictionary = nextIndex;
        if (petRock)
        {
            // The pet count after petting becomes the next line key, which branches the dialogue
            // by how often the rock was petted.
            GameObject.Find("Player").GetComponent<PlayerMovement3D>().PettedRock();
            int index = GameObject.Find("Player").GetComponent<PlayerMovement3D>().GetPetRockCount();
            indexDictionary = index;
        }
        OffCanvas();
        ClearText();
    }
    public void No(int nextIndex)
    {
        indexDictionary = nextIndex;
        if(petRock)
        {
            indexDictionary = -1;
        }
        OffCanvas();
        ClearText();
    }

    public void SetNextPetRockDialogue(int index)
    {
        // Unlike the choice handlers, this leaves the choice canvas as it is.
        indexDictionary = index;
        ClearText();
    }

    public void SetNextDialogue(int newIndex)
    {
        indexDictionary = newIndex;  
        if(petRock)
        {
            GameObject.Find("Player").GetComponent<PlayerMovement3D>().PettedRock();
            int index = GameObject.Find("Player").GetComponent<PlayerMovement3D>().GetPetRockCount();
            indexDictionary = index;
        }
        OffCanvas();
        ClearText();
    }

    public bool CheckIsDone()
    {
        if (dialogueEnd[indexDictionary])
        {
            DoneDialogue();
            return true;
        }
        return false;
    }

    public void SetChoiceDialogue(bool boolean)
    {
        choiceDialogue = boolean;
    }
    public void SetPetRockDialogue(bool petrockbool)
    {
        petRock = petrockbool;
    }

    public void OffCanvas()
    {
        ChoiceCanvas.SetActive(false);
    }

    private void OnButtons()
    {
        for (int i = 0; i < buttons.Length; ++i)
        {
            if (!buttons[i].enabled)
            {
                buttons[i].enabled = true;
            }
        }
    }
    public void OffButtons()
    {
        for (int i = 0; i < buttons.Length; ++i)
        {
            if (buttons[i].enabled)
            {
                buttons[i].enabled = false;
            }
        }
    }

    //--------------------------------------------------------
   public void SetDialogue(string newText)
    {
        // Sets the text at once, bypassing letter-by-letter typing.
        Text _thisText = GetComponent<Text>();
        _thisText.text = newText;
    }

    //Setting Dialogue Overload
    public void SetDialogue(string newName, string newText)
    {
        Text _thisText = GetComponent<Text>();
        _thisText.text = newName + "\n" + newText;
    }

}

/// <summary>
/// Inspector-editable data for one conversation, with general sentences and separate yes and no
/// branches.
/// </summary>
[System.Serializable]
public class Dialogue
{
    public bool mission;
    public bool choice;
    public bool petRock;

    public string name;
    //Generic Message (mostly shapez)
    [TextArea(3, 10)]
    public string[] sentences;

    //Options Dialogues
    [TextArea(3, 10)]
    public string[] yesSentences;

    [TextArea(3, 10)]
    public string[] noSentences;
}
