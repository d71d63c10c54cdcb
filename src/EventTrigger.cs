/*
 * The first collider of any kind to enter this trigger starts the dialogue and sets
 * "dialogueTriggered" on the first Animator found; triggered keeps later entries from repeating
 * this.
 */
using UnityEngine;

public class EventTrigger : MonoBehaviour
{
    DialogueManager dialogueManager;
    bool triggered;
    private void Start()
    {
        dialogueManager = FindObjectOfType<DialogueManager>();
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(!triggered)
        {
            dialogueManager.StartDialogue();
            triggered = true;
            FindObjectOfType<Animator>().SetBool("dialogueTriggered", true);
        }
    }


}
