/*
 * Main menu. Start enables Continue only if a save file exists, fills the sliders from
 * GameSettings and then overrides them with settings.es3 if it exists. Slider callbacks forward to
 * GameSettings, and leaving the options panel writes settings.es3. New Game asks for confirmation
 * when a save exists; OnYes deletes the save and loads scene 1 after a 2 s fade. Update gives
 * focus to a default control when a controller is in use and nothing is selected.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainMenuFunctions : MonoBehaviour
{
	public Texture2D cursorImage;
	public GameObject mainPanel;
	public GameObject checkDeleteSave;
	public Slider SFX, Music, Master, Mouse;
	public Button continueButton;
	public Button newGameButton;
	public Button yesButton;
	public Image blackFade;
	public TMP_Dropdown language;
	bool loading;
	public EventSystem eventSystem;
	public Selectable defaultMain;
	public Selectable defaultOptions;
	public Selectable defaultCheck;

	void UpdateSliders()
	{
		SFX.value = GameSettings.Instance.sfxPercentage;
		Music.value = GameSettings.Instance.musicPercentage;
		Master.value = GameSettings.Instance.masterPercentage;
		// GameSettings stores sensitivity multiplied by 10, so it is divided back to the slider's
		// 0–1 range.
		Mouse.value = GameSettings.Instance.mouseSensitivity / 10;
	}

	/// <summary>
	/// Gives focus to Continue when a save exists; otherwise it disables Continue and focuses New
	/// Game.
	/// </summary>
	public void SelectMainMenuButton()
    {
		if(!File.Exists(Application.persistentDataPath + "/SaveData.es3"))
        {
			continueButton.interactable = false;
			newGameButton.Select();
			newGameButton.OnSelect(new BaseEventData(EventSystem.current));
            return;
        }
		continueButton.interactable = true;
		continueButton.Select();
		continueButton.OnSelect(new BaseEventData(EventSystem.current));
	}

	void Start()
	{
		// PauseMenuFunctions.OnYes loads this scene while timeScale may still be 0. Resetting it
		// here lets the DOTween fades and WaitForSeconds run.
		Time.timeScale = 1;

		if(!File.Exists(Application.persistentDataPath + "/SaveData.es3"))
		{
			continueButton.interactable = false;
			newGameButton.Select();
			newGameButton.OnSelect(new BaseEventData(EventSystem.current));
		}
		else
		{
			continueButton.interactable = true;
		}
		UpdateSliders();
		// Runs after UpdateSliders, so saved values replace the in-memory ones. Only master volume
		// is pushed to GameSettings explicitly here.
		LoadSettings();
	}
	private void Update()
	{
		Cursor.visible = !GameSettings.Instance.usingController;
		// The panel checks run in order (main, then the delete confirmation, then options), so the
		// first visible one supplies the default focus.
		if (eventSystem.currentSelectedGameObject == null
			&& GameSettings.Instance.usingController)
		{
			if (mainPanel.activeSelf)
			{
				defaultMain.Select();
			}
			else if (checkDeleteSave.activeSelf)
			{
				defaultCheck.Select();
			}
			else
			{
				defaultOptions.Select();
			}
		}
	}

	/// <summary>
	/// Uses the same keys and file as PauseMenuFunctions, so either menu reads what the other
	/// saved. Mouse is stored as the 0–1 slider value.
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
		if (File.Exists(Application.persistentDataPath + "/settings.es3"))
		{
			SFX.value = ES3.Load<float>("sfxVolume", "settings.es3");
			Music.value = ES3.Load<float>("musicVolume", "settings.es3");
			Master.value = ES3.Load<float>("masterVolume", "settings.es3");
			Mouse.value = ES3.Load<float>("mouseSensitivity", "settings.es3");
			GameSettings.Instance.SetMasterPercentage(Master.value);
			LanguageManager.Instance.language = ES3.Load<LANGUAGES>("language", "settings.es3");
			// Dropdown index 0 is English and any other language maps to 1.
			language.value = LanguageManager.Instance.language == LANGUAGES.EN ? 0 : 1;
			LanguageManager.Instance.SetMultilanguageTexts();
		}
		else
		{
			GameSettings.Instance.SetMasterPercentage(1);
		}
	}

	public void OnContinue()
	{
		StartCoroutine(LoadSceneDelayed());
	}
	public void OnNewGame()
	{
		// If a save exists, this only switches to the confirmation panel; OnYes or OnNo decides
		// what happens next.
		if (File.Exists(Application.persistentDataPath + "/SaveData.es3"))
		{
			//confirm delete

			mainPanel.SetActive(false);
			checkDeleteSave.SetActive(true);
			yesButton.Select();
			UpdateSettingsLanguage();
		}
		else
		{
			blackFade.DOFade(1, 2).OnComplete(() =>
			{
				SceneManager.LoadScene(1);
			});
		}
	}

	public void OnOptions()
	{
		UpdateSettingsLanguage();
	}

	IEnumerator LoadSceneDelayed()
	{
		// The loading flag makes repeat Continue presses during the fade do nothing.
		if (!loading)
		{
			loading = true;
			blackFade.DOFade(1, 2);
			print("NEW GAME");
			yield return new WaitForSeconds(2);
			SceneManager.LoadScene(1);
		}
		else
		{
			yield return null;
		}
	}
	public void OnExit()
	{
		Application.Quit();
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
	public void OnLenguageSelected(TMP_Dropdown tmpdropDown)
	{
		// Only an exact "English" option text selects EN; every other option selects ES.
		if (tmpdropDown.options[tmpdropDown.value].text == "English")
		{
			LanguageManager.Instance.language = LANGUAGES.EN;
		}
		else
		{
			LanguageManager.Instance.language = LANGUAGES.ES;
		}

		LanguageManager.Instance.SetMultilanguageTexts();
	}

	public void OnBackOptions()
	{
		SaveSettings();
	}

	public void UpdateSettingsLanguage()
	{
		StartCoroutine(UpdateSettingsLanguageC());
	}

	/// <summary>
	/// Refreshes on the next frame, after the panels toggled by the caller in this frame are
	/// active.
	/// </summary>
	IEnumerator UpdateSettingsLanguageC()
	{
		yield return null;
		LanguageManager.Instance.SetMultilanguageTexts();
	}

	public void OnYes()
	{
		if (File.Exists(Application.persistentDataPath + "/SaveData.es3"))
		{
			// The save is deleted before the fade starts, so it is gone even if the scene load
			// never happens.
			File.Delete(Application.persistentDataPath + "/SaveData.es3");
		}
		blackFade.DOFade(1, 2).OnComplete(() =>
		{
			SceneManager.LoadScene(1);
		});
	}
	public void OnNo()
	{
	
	}
}
