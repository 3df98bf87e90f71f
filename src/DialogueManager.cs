using UnityEngine;

/// <summary>
/// Hands a Dialogue to the scene's DialogueScript, line by line. A plain dialogue ends on its last
/// sentence. A choice dialogue puts its yes answers after the sentences and its no answers at -1,
/// -2 and so on, and each answer ends it; a pet rock's Yes lands on the pet count and its No on -1.
/// </summary>
public class DialogueManager : MonoBehaviour
{
    public void StartDialogue(Dialogue dialogue)
    {
        DialogueScript dialogueScript = FindObjectOfType<DialogueScript>();
        dialogueScript.SetName(dialogue.name);
        dialogueScript.SetPetRockDialogue(dialogue.petRock);

        if (!dialogue.choice)
        {
            for (int i = 0; i < dialogue.sentences.Length; i++)
            {
                dialogueScript.SetDialogue(i, dialogue.sentences[i], i == dialogue.sentences.Length - 1);
            }
        }
        else
        {
            for (int i = 0; i < dialogue.sentences.Length; i++)
            {
                dialogueScript.SetDialogue(true, i, dialogue.sentences[i], false);
            }
            for (int i = 0; i < dialogue.yesSentences.Length; i++)
            {
                dialogueScript.SetDialogue(true, dialogue.sentences.Length + i, dialogue.yesSentences[i], true);
            }
            for (int i = 0; i < dialogue.noSentences.Length; i++)
            {
                dialogueScript.SetDialogue(true, -1 - i, dialogue.noSentences[i], true);
            }
        }
    }
}
