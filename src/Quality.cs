/// <summary>
/// Five graphics quality levels, ordered from lowest to highest.
/// </summary>
[System.Serializable]
public enum Quality
{
    VeryLow,
    Low,
    Medium,
    High,
    Ultra
}
