/*
 * Main menu controller. It switches between the main, options and credits panels and starts the
 * intro video once the slash animation reports it has finished. Game settings are kept in
 * ConfigData.save under persistentDataPath. On save, settings flow from the controls into an XML
 * ConfigModel and are then read back and applied to screen, quality, frame rate and volumes, and
 * each read also refills the controls. The isChangingLanguage flag suppresses that refill while a
 * language choice is saved, and the dropdown listener is attached only after the initial load.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Video;
using TMPro;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Linq;

public class MenuController : MonoBehaviour
{
    public VideoPlayer videoPlayer;
    public GameObject mainMenu;
    public GameObject optionsMenu;
    public GameObject rawImage;
    public GameObject creditsMenu;

    private Animator animatorRawImage;
    public AudioSource selectSound;
    public AudioClip soundClip;
    public string newGameScene;

    public SceneController sceneController;
    private bool canStart = false;

    public TMP_Dropdown resolution;
    public TMP_Dropdown quality;
    public TMP_Dropdown FPS;
    public TMP_Dropdown language;


    public Toggle limitFPS;
    public Toggle WindowMode;
    public Toggle VSinc;

    public Slider GlobalVolume;

    public Slider MusicVolume;
    public Slider SFXVolume;

    // FLAG
    private LanguageManager languageManager;
    private bool isChangingLanguage = false;

    void Start()
    {
        languageManager = FindObjectOfType<LanguageManager>();

        // Loading here sets the language dropdown before its listener exists, so startup does not
        // run OnLanguageChange.
        ApplyConfigs();
        // Uses the dropdown value, which the load may just have set from the file.
        languageManager.ChangeLanguage((Language)language.value);
        language.onValueChanged.AddListener((x) => OnLanguageChange());

        animatorRawImage = rawImage.GetComponent<Animator>();
        rawImage.SetActive(false);

        optionsMenu.SetActive(false);
        creditsMenu.SetActive(false);
    }

    void Update()
    {
        // canStart is set only by SetAnimationSlashFinished and is cleared here, so the intro runs
        // once per slash.
        if (!videoPlayer.isPlaying && canStart)
        {
            canStart = false;
            selectSound.PlayOneShot(soundClip);
            rawImage.SetActive(true);
            videoPlayer.Play();
            animatorRawImage.SetTrigger("FadeIn");
            mainMenu.SetActive(true);

        }
    }

    public void SetAnimationSlashFinished()
    {
        canStart = true;
    }

    public void OptionsMenu()
    {
        mainMenu.SetActive(false);
        optionsMenu.SetActive(true);
    }

    public void CreditsMenu()
    {
        mainMenu.SetActive(false);
        creditsMenu.SetActive(true);
    }

    public void Save()
    {
        // Writes and applies the settings before returning to the main panel.
        SaveConfigs();
        MainMenu();
    }

    /// <summary>
    /// Hides both sub-panels, whichever one was open.
    /// </summary>
    public void MainMenu()
    {
        mainMenu.SetActive(true);
        optionsMenu.SetActive(false);
        creditsMenu.SetActive(false);
    }

    public void NewGame()
    {
        SceneManager.LoadScene(newGameScene);
    }

    public void ExitGame()
    {
        Application.Quit();
    }

    // SERIALIZAÇÃO DE DADOS

    public void ApplyConfigs()
    {
        // LoadConfigs also refills the controls, so applying resyncs the menu with the file.
        var configs = LoadConfigs();
        if (configs == null)
        {
            Debug.Log("Configs é nulo");
            return;
        }

        // Aplica a resolução com base no arquivo
        Screen.SetResolution(configs.resolution.width, configs.resolution.height, !configs.WindowMode);

        // Aplica qualidade
        QualitySettings.SetQualityLevel((int)configs.quality);

        // Aplica o FPS
        Application.targetFrameRate = configs.limitFPS.isLimitFPS ? configs.limitFPS.FPS : -1;

        // Aplica Vsinc
        QualitySettings.vSyncCount = configs.VSinc ? 1 : 0;

        //Aplica Volumes
        SceneConfiguration.globalVolume = configs.GlobalVolume;
        SceneConfiguration.musicVolume = configs.MusicVolume;
        SceneConfiguration.sfxVolume = configs.SFXVolume;
        // Pushes the new volumes to the scene controller after the shared static values are set.
        sceneController.ApplyVolume();

    }

    /// <summary>
    /// Returns null when the file is missing or unreadable, and also pushes the loaded values into
    /// the menu controls as a side effect, except while a language change is saved.
    /// </summary>
    ConfigModel LoadConfigs()
    {
        try
        {
            // The same path is written by both SaveConfigs overloads.
            string normalPath = Application.persistentDataPath + "/ConfigData.save";
            if (!File.Exists(normalPath))
            {
                return null;
            }

            XmlSerializer serializer = new XmlSerializer(typeof(ConfigModel));
            using FileStream normalFile = File.OpenRead(normalPath);
            // DTDs are rejected and no external resources are resolved while reading.
            XmlReader reader = XmlReader.Create(normalFile, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null });
            var configs = (ConfigModel)serializer.Deserialize(reader);
            normalFile.Close();

            // isChangingLanguage is set while OnLanguageChange runs, so saving the language neither
            // reverts unsaved edits in the controls nor fires the dropdown's onValueChanged again.
            if (configs != null && !isChangingLanguage)
            {
                // Formata o texto da resolução da forma que está nos dropdowns
                string resolutionText = $"{configs.resolution.width} x {configs.resolution.height} p";

                // Tenta encontrar a opção correspondente
                var resolutionOption = resolution.options.FirstOrDefault(x => x.text.Contains(resolutionText));
                // Matching is by substring on the option text, e.g. 1920 and 1080 give "1920 x
                // 1080 p"; the first option containing it wins.
                if (resolutionOption != null)
                {
                    resolution.value = resolution.options.IndexOf(resolutionOption);
                }
                else
                {
                    Debug.LogWarning("Resolução carregada não encontrada nas opções.");
                }



                // SETA QUALIDADE
                quality.value = (int)configs.quality;

                // Formata o texto do FPS da forma que está nos dropdowns
                string fpsText = $"{configs.limitFPS.FPS} FPS";
                // A stored 90 is sought as "90 FPS"; with no match, the dropdown keeps its current
                // choice.
                var fpsOption = FPS.options.FirstOrDefault(x => x.text.Contains(fpsText));
                if (fpsOption != null)
                {
                    FPS.value = FPS.options.IndexOf(fpsOption);
                }
                else
                {
                    Debug.LogWarning("FPS '" + fpsText + "' não encontrado nas opções.");
                }

                limitFPS.isOn = configs.limitFPS.isLimitFPS;
                WindowMode.isOn = configs.WindowMode;
                VSinc.isOn = configs.VSinc;

                GlobalVolume.value = configs.GlobalVolume;
                MusicVolume.value = configs.MusicVolume;
                SFXVolume.value = configs.SFXVolume;

                language.value = (int)configs.language;
}
            return configs;
        }
        catch (System.Exception e)
        {
            // Any read or parse error is logged and treated like a missing file.
            Debug.LogException(e);
            return null;

        }
    }

    /// <summary>
    /// Builds a ConfigModel from the current controls, writes it over the save file, then applies
    /// it.
    /// </summary>
    void SaveConfigs()
    {
        var resolutionConfig = new Resolution();
        // The index maps to a size, e.g. 2 gives 1920 x 1080; an index outside 0 to 4 leaves both
        // at 0.
        switch (resolution.value)
        {
            case 0: resolutionConfig.width = 800; resolutionConfig.height = 600; break;
            case 1: resolutionConfig.width = 1280; resolutionConfig.height = 720; break;
            case 2: resolutionConfig.width = 1920; resolutionConfig.height = 1080; break;
            case 3: resolutionConfig.width = 2560; resolutionConfig.height = 1440; break;
            case 4: resolutionConfig.width = 3840; resolutionConfig.height = 2160; break;
        }


        // Indexes 0 to 2 give 30, 60 or 90; any other index keeps 60.
        int fpsLimit = 60;
        switch (FPS.value)
        {
            case 0: fpsLimit = 30; break;
            case 1: fpsLimit = 60; break;
            case 2: fpsLimit = 90; break;
        }

        var configs = new ConfigModel()
        {
            VSinc = VSinc.isOn,
            WindowMode = WindowMode.isOn,
            GlobalVolume = GlobalVolume.value,
            MusicVolume = MusicVolume.value,
            SFXVolume = SFXVolume.value,
            limitFPS = new LimitFPS()
            {
                FPS = fpsLimit,
                isLimitFPS = limitFPS.isOn
            },
            quality = (Quality)quality.value,
            language = (Language)language.value,
            resolution = resolutionConfig
        };

        string normalPath = Application.persistentDataPath;

        XmlSerializer serializer = new XmlSerializer(typeof(ConfigModel));
        // File.Create replaces any earlier file, so the whole settings are rewritten.
        FileStream normalFile = File.Create(normalPath + "/ConfigData.save");
        serializer.Serialize(normalFile, configs);
        normalFile.Close();

        // Reads the file back, so the applied values are the ones just written.
        ApplyConfigs();

    }

    /// <summary>
    /// Writes the given model without applying it; calls written as SaveConfigs() bind to the
    /// parameterless overload, so this one runs only when an argument is passed.
    /// </summary>
    void SaveConfigs(ConfigModel configs = null)
    {

        if (configs == null)
        {
            // A null model falls back to the file's contents, or to a fresh model with unset
            // fields when the file is missing or unreadable.
            configs = LoadConfigs() ?? new ConfigModel();
        }

        string normalPath = Application.persistentDataPath;

        var normalSerializer = new XmlSerializer(typeof(ConfigModel));
        FileStream normalFile = File.Create(normalPath + "/ConfigData.save");
        normalSerializer.Serialize(normalFile, configs);
        normalFile.Close();
    }

    private void OnLanguageChange()
    {
        isChangingLanguage = true;

        Language selectedLang = (Language)language.value;
        SaveLanguageConfig(selectedLang);

        // The save still happens when no LanguageManager was found.
        if (languageManager != null)
        {
            languageManager.ChangeLanguage(selectedLang);
        }

        // Cleared on return, so later loads refill the controls again.
        isChangingLanguage = false;
    }

    // SALVAGUARDA DE DADOS
    public void SaveLanguageConfig(Language selectedLanguage)
    {
        // Only the language changes; other saved settings are kept. With no readable file the whole
        // settings are written and applied from the menu's controls, which hold the new language.
        var configs = LoadConfigs();
        if (configs == null)
        {
            SaveConfigs();
            return;
        }
        configs.language = selectedLanguage;
        SaveConfigs(configs);
    }
}
