/*
 * Keeps the current language, stored in PlayerPrefs as an int, and pushes its two-letter code to
 * every registered text at start and whenever the language changes.
 */
using System.Collections.Generic;
using UnityEngine;

public class LanguageManager : MonoBehaviour
{
    public Language currentLanguage;
    private List<TranslateHelpText> registeredTexts = new List<TranslateHelpText>();

    void Start()
    {
        // Without a saved value, Portuguese is used.
        currentLanguage = (Language)PlayerPrefs.GetInt("SelectedLanguage", (int)Language.Portuguese);
        UpdateAllTexts();   
    }

    public string GetLanguageCode()
    {
        switch (currentLanguage)
        {
            case Language.English:
                return "en";
            case Language.Portuguese:
            // Any value other than English, including unknown casts, yields "pt".
            default:
                return "pt";
        }
    }

    public void ChangeLanguage(Language newLanguage)
    {
        currentLanguage = newLanguage;
        PlayerPrefs.SetInt("SelectedLanguage", (int)newLanguage);
        UpdateAllTexts();
    }

    public void RegisterText(TranslateHelpText text)
    {
        // Duplicates are ignored, so each text is updated once per change.
        if (!registeredTexts.Contains(text))
        {
            registeredTexts.Add(text);
        }
    }

    public void UnregisterText(TranslateHelpText text)
    {
        if (registeredTexts.Contains(text))
        {
            registeredTexts.Remove(text);
        }
    }

    private void UpdateAllTexts()
    {
        foreach (TranslateHelpText text in registeredTexts)
        {
            text.SetLanguage(GetLanguageCode());
        }
    }
}
