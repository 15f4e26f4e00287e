/*
 * Floating text that shows a given string, drifts upward at half a unit per second and destroys
 * its own GameObject 0.8 seconds after Start.
 */
using TMPro;
using UnityEngine;

public class NumberTextDamage : MonoBehaviour
{
    public TMP_Text tmpText;
    private float timeToBeDestroyed = 0.8f;
    private float moveSpeed = 0.5f;

    private void Start()
    {
        Destroy(gameObject, timeToBeDestroyed);
    }

    private void Update()
    {
        transform.position += new Vector3(0f, moveSpeed * Time.deltaTime, 0f);
    }

    public void Initialize(string value)
    {
        SetText(value);
    }

    private void SetText(string value)
    {
        if (tmpText != null)
        {
            tmpText.text = value;
        }
    }

}
