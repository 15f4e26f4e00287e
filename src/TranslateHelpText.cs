/*
 * Shows a localized string on the TMP_Text attached to the same GameObject by looking up
 * translationKey and a language code in Translations.texts. Start caches the text component, reads
 * the starting code from LanguageManager, registers with the manager and fills the text once.
 * After that, the manager pushes new codes through SetLanguage. OnDestroy unregisters the
 * component.
 */
using UnityEngine;
using TMPro;

public class TranslateHelpText : MonoBehaviour
{
    public string translationKey; // Chave para identificar o texto no dicionário
    private TMP_Text textComponent;

    private string currentLanguage;

    private void Start()
    {
        textComponent = GetComponent<TMP_Text>();
        if (textComponent == null)
        {
            Debug.LogError("TMP_Text não encontrado!");
            return;
        }

        LanguageManager languageManager = FindObjectOfType<LanguageManager>();
        if (languageManager == null)
        {
            Debug.LogError("LanguageManager não encontrado!");
            return;
        }

        // Must be set before UpdateText runs, because it is the inner key of the two-level lookup.
        currentLanguage = languageManager.GetLanguageCode();

        // Registrar este componente no LanguageManager
        languageManager.RegisterText(this);
        UpdateText();
    }

    public void UpdateText()
    {
        // If the key or the language is missing, the text keeps whatever it showed before and only
        // a warning is logged.
        if (Translations.texts.TryGetValue(translationKey, out var texts))
        {
            if (texts.TryGetValue(currentLanguage, out var translatedText))
            {
                textComponent.text = translatedText;
            }
            else
            {
                Debug.LogWarning($"Tradução não encontrada para a chave '{translationKey}' e idioma '{currentLanguage}'.");
            }
        }
        else
        {
            Debug.LogWarning($"Chave de tradução '{translationKey}' não encontrada.");
        }
    }

    // Chamado pelo LanguageManager para alterar o idioma
    public void SetLanguage(string language)
    {
        currentLanguage = language;
        UpdateText();
    }

    private void OnDestroy()
    {
        // Remover este componente do LanguageManager
        LanguageManager languageManager = FindObjectOfType<LanguageManager>();
        if (languageManager != null)
        {
            languageManager.UnregisterText(this);
        }
    }
}
