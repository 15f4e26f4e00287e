/*
 * Runs a dialogue as a three-state machine polled from Update. StartDialogue opens the DialogueUI
 * and shows the first line. Return either skips the typing animation or advances, and EndDialogue
 * closes and resets everything. Each line's name and image go to DialogueUI, and its text, chosen
 * by the language code from LanguageManager, goes to TypeTextAnimation, whose finish callback
 * moves the state from typing to waiting. The line index and finished flag persist until
 * EndDialogue clears them.
 */
using System;
using System.Xml.Serialization;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public enum STATE
{
    DISABLED,
    WAITING,
    TYPING
}

public class DialogueSystem : MonoBehaviour
{
    public DialogueData dialogueData;
    /// <summary>
    /// Index of the next talkScript entry to show, not the one currently on screen.
    /// </summary>
    private int currentText = 0;
    private bool finished = false;
    public string currentLanguage;
    [SerializeField]
    private LanguageManager languageManager;

    private TypeTextAnimation typeText;
    private DialogueUI dialogueUI;
    private STATE state;

    void Awake()
    {
        typeText = FindObjectOfType<TypeTextAnimation>();
        dialogueUI = FindObjectOfType<DialogueUI>();
        if (languageManager == null) languageManager = FindObjectOfType<LanguageManager>();

        // This lets OnTypeFinished switch the state to WAITING whenever TypeTextAnimation invokes
        // its TypeFinished callback.
        typeText.TypeFinished = OnTypeFinished;
    }

    void Start()
    {
        state = STATE.DISABLED;
    }

    // Update is called once per frame
    void Update()
    {
        switch (state)
        {
            case STATE.DISABLED:
                break;

            case STATE.WAITING:
                Waiting();
                break;

            case STATE.TYPING:
                Typing();
                break;
        }
    }

    void Next()
    {
        Dialogue dialogue = dialogueData.talkScript[currentText];

        dialogueUI.SetName(dialogue.name);
        dialogueUI.SetImage(dialogue.image);

        string displayText = GetDisplayText(dialogue, currentLanguage);

        typeText.fullText = displayText;
        // The index advances before typing starts. With three entries, showing index 2 raises it
        // to 3, which equals Count, so finished is set and the next Return ends the dialogue.
        currentText++;

        if (currentText == dialogueData.talkScript.Count)
        {
            finished = true;
        }


        typeText.StartTyping();
        state = STATE.TYPING;
    }

    public void StartDialogue()
    {
        if (languageManager == null)
        {
            Debug.LogError("LanguageManager não encontrado!");
            return;
        }

        currentLanguage = languageManager.GetLanguageCode();

        // Only a fresh dialogue starts here. Calling again while one runs just refreshes
        // currentLanguage without restarting.
        if (currentText == 0 && state == STATE.DISABLED)
        {
            dialogueUI.Enable();
            Next();
        }
    }

    void OnTypeFinished()
    {
        state = STATE.WAITING;
    }

    void Waiting()
    {
        if (Input.GetKeyDown(KeyCode.Return))
        {
            if (!finished)
            {
                Next();
            }
            else
            {
                EndDialogue();
            }
        }
    }

    void Typing()
    {
        if (Input.GetKeyDown(KeyCode.Return))
        {
            // Return during typing completes the text and then waits for another Return, so one
            // key press never both skips and advances.
            typeText.Skip();
            state = STATE.WAITING;
        }
    }

    public void EndDialogue()
    {
        // Stopping the typing coroutines keeps a line still being typed from writing after the
        // panel closes.
        typeText.StopAllCoroutines();
        dialogueUI.Disable();

        state = STATE.DISABLED;
        currentText = 0;
        finished = false;
    }

    public bool isStartedDialogue()
    {
        if(state == STATE.DISABLED)
        {
            return false;
        }else
        {
            return true;
        }
    }

    string GetTextForCurrentLanguage(Dialogue dialogue, string currentLanguage)
    {
        foreach (TranslatedText translatedText in dialogue.texts)
        {
            if (translatedText.language == currentLanguage)
            {
                return translatedText.text;
            }
        }
        return string.Empty;
    }

    string GetFirstAvailableText(Dialogue dialogue)
    {
        foreach (TranslatedText translatedText in dialogue.texts)
        {
            if (!string.IsNullOrEmpty(translatedText.text))
            {
                return translatedText.text;
            }
        }
        return string.Empty;
    }

    /// <summary>
    /// Fallback order is the entry matching currentLanguage, then the first non-empty entry in any
    /// language, then a fixed error message, so a line lacking the current language still shows
    /// some text.
    /// </summary>
    string GetDisplayText(Dialogue dialogue, string currentLanguage)
    {
        string displayText = GetTextForCurrentLanguage(dialogue, currentLanguage);

        if (string.IsNullOrEmpty(displayText))
        {
            displayText = GetFirstAvailableText(dialogue);
        }

        if (string.IsNullOrEmpty(displayText))
        {
            return "Tradução não funcionou";
        }

        return displayText;
    }
}
