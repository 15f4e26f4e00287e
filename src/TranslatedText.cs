/*
 * Pairs a language code with dialogue text, which DialogueSystem matches against the current
 * language.
 */
using UnityEngine;

[System.Serializable]
public struct TranslatedText
{
    public string language;
    [TextArea(5, 10)]
    public string text;
}
