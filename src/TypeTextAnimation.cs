using System;
using System.Collections;
using TMPro;
using UnityEngine;

/// <summary>
/// Types fullText into this object's text one character at a time, then calls TypeFinished.
/// </summary>
public class TypeTextAnimation : MonoBehaviour
{
    public Action TypeFinished;
    public string fullText;
    [SerializeField] private float delay = 0.05f;

    private TMP_Text textObject;
    private Coroutine typing;

    void Awake()
    {
        textObject = GetComponent<TMP_Text>();
    }

    public void StartTyping()
    {
        if (typing != null)
        {
            StopCoroutine(typing);
        }

        typing = StartCoroutine(TypeText());
    }

    IEnumerator TypeText()
    {
        textObject.text = "";

        foreach (char character in fullText)
        {
            textObject.text += character;
            yield return new WaitForSeconds(delay);
        }

        TypeFinished?.Invoke();
    }

    /// <summary>
    /// Stops typing and shows the whole line; TypeFinished is not called.
    /// </summary>
    public void Skip()
    {
        StopCoroutine(typing);
        textObject.text = fullText;
    }
}
