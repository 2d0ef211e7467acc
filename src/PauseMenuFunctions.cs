/*
 * Pause menu singleton. SetGamePaused toggles time scale, cursor lock, GameManager.gamePaused and
 * menu visibility, and on unpause resets the sub-panels by child name. The sliders work as in the
 * main menu: changes go to GameSettings and are saved under the same settings.es3 keys.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PauseMenuFunctions : MonoBehaviour
{
	public Rewired.UI.ControlMapper.ControlMapper controlMapper;
    public Slider SFX, Music, Master, Mouse;
    public Button first;
    public GameObject menuRoot;
    public EventSystem eventSystem;
    public GameObject mainPanel;
    public GameObject checkExit;
    public Selectable defaultMain;
    public Selectable defaultOptions;
    public Selectable defaultCheck;

    public static PauseMenuFunctions Instance { get; private set; }
    private void Awake()
    {
        // If there is an instance, and it's not me, delete myself.
        if (Instance == null)
        {
            Instance = this;
        }
        else
        {
            // Removes only the duplicate component.
            Destroy(this);
        }
    }

    void Start()
    {
		UpdateSliders();
        // Forces the unpaused state at start, which hides the menu and locks the cursor.
        SetGamePaused(false);

        LoadSettings();
	}

    private void Update()
    {
		// Reapplied every frame, this overrides the Cursor.visible set by SetGamePaused: the
		// cursor shows only while paused and not using a controller.
		Cursor.visible = !GameSettings.Instance.usingController && Time.timeScale == 0;
		if (eventSystem.currentSelectedGameObject == null
        && GameSettings.Instance.usingController)
        {
            if (mainPanel.activeSelf)
            {
                defaultMain.Select();
            }
            else if(checkExit.activeSelf)
            {
                defaultCheck.Select();
            }
            else
            {
                defaultOptions.Select();
            }
        }
	}

    public void OnResumeButtonSelected()
    {
        first.OnSelect(new UnityEngine.EventSystems.BaseEventData(UnityEngine.EventSystems.EventSystem.current));
    }
    void UpdateSliders()
    {
        SFX.value = GameSettings.Instance.sfxPercentage;
        Music.value = GameSettings.Instance.musicPercentage;
        Master.value = GameSettings.Instance.masterPercentage;
        Mouse.value = GameSettings.Instance.mouseSensitivity / 10;
    }

    public void UpdateSettingsLanguage()
    {
        StartCoroutine(UpdateSettingsLanguageC());
    }

    IEnumerator UpdateSettingsLanguageC()
    {
        yield return null;
        LanguageManager.Instance.SetMultilanguageTexts();
    }

    public void SetGamePaused(bool value)
    {
        if (value)
        {
            // show cursor
            Time.timeScale = 0.0f;
            // Gives the first button focus so a controller can navigate the menu straight away.
            first.Select();
        }
        else
        {
            // hide cursor
            Time.timeScale = 1.0f;
            controlMapper.Close(true);
        }

        Cursor.lockState = value ? CursorLockMode.None : CursorLockMode.Locked;
        Cursor.visible = value;

        GameManager.Instance.gamePaused = value;
        menuRoot.SetActive(value);
        if (!value)
        {
            // These exact child names must exist under menuRoot, because Find returns null
            // otherwise. Resetting them makes the next pause open on the main panel.
            menuRoot.transform.Find("Options title").gameObject.SetActive(false);
			menuRoot.transform.Find("Check exit").gameObject.SetActive(false);
			menuRoot.transform.Find("Main panel").gameObject.SetActive(true);
        }
    }

	public void ResumeGame()
	{
        controlMapper.Close(true);
		SetGamePaused(false);
	}

	public void Options()
	{
		UpdateSettingsLanguage();
	}

	public void ExitToMenu()
	{
        UpdateSettingsLanguage();
    }

    public void OnYes()
    {
        // Loads the main menu without restoring timeScale; the main menu's Start sets it back to
        // 1.
        SceneManager.LoadScene(0);
    }
    public void OnNo()
    {

    }

    public void OnSFXVolumeValueChange(Slider slider)
    {
        GameSettings.Instance.SetSFXPercentage(slider.value);
    }
    public void OnMusicVolumeValueChange(Slider slider)
    {
        GameSettings.Instance.SetMusicPercentage(slider.value);
    }
    public void OnMasterVolumeValueChange(Slider slider)
    {
        GameSettings.Instance.SetMasterPercentage(slider.value);
    }
    public void OnMouseValueChange(Slider slider)
    {
        GameSettings.Instance.SetMouseSensitivity(slider.value);
    }

    public void OnBackOptions()
    {
        SaveSettings();
    }


    /// <summary>
    /// Same keys and file as MainMenuFunctions.SaveSettings, so settings carry between the two
    /// menus.
    /// </summary>
    public void SaveSettings()
	{
		ES3.Save("sfxVolume", SFX.value, "settings.es3");
		ES3.Save("musicVolume", Music.value, "settings.es3");
		ES3.Save("masterVolume", Master.value, "settings.es3");
		ES3.Save("mouseSensitivity", Mouse.value, "settings.es3");
		ES3.Save("language", LanguageManager.Instance.language, "settings.es3");

	}

	public void LoadSettings()
	{
		// Unlike the main menu, this does not read the saved language; it only refreshes texts for
		// the current one.
		if (File.Exists(Application.persistentDataPath + "/settings.es3"))
		{
			SFX.value = ES3.Load<float>("sfxVolume", "settings.es3");
			Music.value = ES3.Load<float>("musicVolume", "settings.es3");
			Master.value = ES3.Load<float>("masterVolume", "settings.es3");
			Mouse.value = ES3.Load<float>("mouseSensitivity", "settings.es3");
			GameSettings.Instance.SetMasterPercentage(Master.value);
			LanguageManager.Instance.SetMultilanguageTexts();
		}
		else
		{
			GameSettings.Instance.SetMasterPercentage(1);
		}
	}
}
