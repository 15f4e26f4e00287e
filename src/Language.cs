/// <summary>
/// Languages a setting can select, serializable for the Unity inspector.
/// </summary>
[System.Serializable]
public enum Language
{
    Portuguese,
    English
}
