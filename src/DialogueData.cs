using System;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class Dialogue
{
    public string name; // Nome da pessoa ou personagem
    public Sprite image; // UI do personagem se houver nos dialogos
    public List<TranslatedText> texts; // List com o log em todas as linguas
    
    public void InitializeTranslations()
    {
        // Fills in empty Portuguese and English entries only when no translations exist yet.
        if (texts == null || texts.Count == 0)
        {
            texts = new List<TranslatedText>
            {
                new TranslatedText { language = "pt", text = "" },
                new TranslatedText { language = "en", text = "" }
            };
        }
    }
}

[CreateAssetMenu(fileName = "DialogueData", menuName = "ScriptableObjects/TalkScript", order = 1)]
public class DialogueData : ScriptableObject
{
    public List<Dialogue> talkScript; // Lista de Falas
}
