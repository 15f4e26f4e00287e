/*
 * Plain settings classes that the menu writes to and reads from an XML save file; public get/set
 * properties and the implicit parameterless constructors let XmlSerializer rebuild them.
 */
using System;

[Serializable]
public class ConfigModel
{ 
    public Resolution resolution { get; set; }
    public Quality quality { get; set; }
    public LimitFPS limitFPS { get; set; } 

    public Language language { get; set; }
    public bool VSinc { get; set; }
    public bool WindowMode { get; set; }
    public float GlobalVolume { get; set; }
    public float MusicVolume { get; set; }
    public float SFXVolume { get; set; }
}

[Serializable]
public class Resolution
{
    public int width { get; set; }
    public int height { get; set; }
}

[Serializable]
public class LimitFPS
{
    /// <summary>
    /// When false, FPS is still stored but the frame rate is left uncapped.
    /// </summary>
    public bool isLimitFPS { get; set; }
    public int FPS { get; set; }
}
