/*
 * NPC interaction. Each frame it checks whether the player is inside a 4-unit square. While the
 * player is inside, it shows the prompt and starts the dialogue system on E; once outside, it
 * hides the prompt and may end the dialogue. startedDialogue records that this NPC opened the
 * current dialogue.
 */
using TMPro;
using UnityEngine;

public class NPC_Dialogue : MonoBehaviour
{
    //  DEFINIÇÕES
    private float distanceToInteract = 4f;
    [SerializeField] private TMP_Text tmpText;
    private Animator animNPC;
    public bool deusa = false;
    private bool startedDialogue = false;

    //  VARIAVEIS DA CLASS COMPONENT
    private Player player;
    private DialogueSystem dialogueSystem;

    void Start()
    {
        animNPC = GetComponent<Animator>();
        // Set once at start, so changing deusa later does not update the animator.
        animNPC.SetBool("Deusa", deusa);

        player = FindObjectOfType<Player>();
        dialogueSystem = FindObjectOfType<DialogueSystem>();

        DisableText();
    }

    void Update()
    {
        CanDialogue();  //  VERIFICA SE É POSSÍVEL DIALOGAR
    }

    private void CanDialogue()
    {
        if (Mathf.Abs(transform.position.x - player.transform.position.x) < distanceToInteract && Mathf.Abs(transform.position.y - player.transform.position.y) < distanceToInteract)
        {
            ShowText();
            // Each press of E while in range calls StartDialogue again.
            if (Input.GetKeyDown(KeyCode.E))
            {
                dialogueSystem.StartDialogue();
                startedDialogue = true;

            }
        }
        else
        {
            // Only the NPC the dialogue was started with ends it, so other NPCs out of range leave
            // it open.
            if (startedDialogue && dialogueSystem.isStartedDialogue())
            {
                dialogueSystem.EndDialogue();
            }
            // Reset every frame the player is out of range, so returning later needs a fresh E
            // press.
            startedDialogue = false;

            DisableText();
        }
    }

    private void ShowText()
    {
        tmpText.enabled = true;
    }

    private void DisableText()
    {
        tmpText.enabled = false;
    }
    
}
