/*
 * Persistent singleton for volume, mouse sensitivity and input mode. Each volume setter stores its
 * 0–1 percentage and writes a mapped value to the matching AudioMixer parameter. Every frame,
 * Update works out whether mouse and keyboard or the first joystick was used last, and hides the
 * cursor and question reminder after 1.6 s with no input.
 */
using UnityEngine;
using UnityEngine.Audio;
using GrottoFunctions;

public class GameSettings : MonoBehaviour
{
	public static GameSettings Instance { get; private set; }
	public AudioMixer audioMixer;
	public float sfxPercentage = 1, musicPercentage = 1, masterPercentage = 1;
	public float mouseSensitivity = 1;
	public LANGUAGES language;
	public bool usingController;

	public void Awake()
	{
		if (Instance == null)
		{
			Instance = this;
		}
		else
		{
			Destroy(gameObject);
		}
		DontDestroyOnLoad(this);
	}

	public void SetSFXPercentage(float percentage)
	{
		sfxPercentage = percentage;
		// LerpAngle clamps percentage to 0–1 and spans 80 here, so it acts as a plain lerp: 0
		// gives -80, 0.5 gives -40 and 1 gives 0. The stored percentage is not clamped.
		audioMixer.SetFloat("SFX", Mathf.LerpAngle(-80, 0, percentage));
	}
	public void SetMouseSensitivity(float percentage)
	{
		// A slider value of 0–1 is stored as 0–10; the menus divide by 10 when they restore their
		// sliders.
		mouseSensitivity = percentage * 10;
	}

	public void SetMusicPercentage(float percentage)
	{
		musicPercentage = percentage;
		audioMixer.SetFloat("Music", Mathf.LerpAngle(-80, 0, percentage));
	}
	public void SetMasterPercentage(float percentage)
	{
		masterPercentage = percentage;
		audioMixer.SetFloat("Master", Mathf.LerpAngle(-80, 0, percentage));
	}

	public bool IsControllerConnected()
	{
		return usingController;
	}

	private void Update()
	{
		CheckUsingController();
		CheckHideUI();
	}

	public void CheckUsingController()
	{
		// A device counts as used only if its last activity time equals the current unscaled time,
		// meaning it was used this frame.
		bool mouse = GlobalInputs.Player.controllers.hasMouse 
					 && GlobalInputs.Player.controllers.Mouse.GetLastTimeActive() == Rewired.ReInput.time.unscaledTime;

		bool keyboard = GlobalInputs.Player.controllers.hasKeyboard
						&& GlobalInputs.Player.controllers.Keyboard.GetLastTimeActive() == Rewired.ReInput.time.unscaledTime;

		// If no device was used this frame, usingController keeps its previous value. The joystick
		// is checked second, so it wins when both are used in the same frame.
		if (mouse || keyboard)
		{
			usingController = false;
		}

		if (GlobalInputs.Player.controllers.joystickCount > 0)
		{
			if (GlobalInputs.Player.controllers.Joysticks[0].GetLastTimeActive() == Rewired.ReInput.time.unscaledTime)
			{
				usingController = true;
			}
		}
	}

	public void CheckHideUI()
	{
		// Latest activity across mouse, keyboard and the first joystick, which counts as 0 when
		// none is connected.
		float lastTime = Mathf.Max(GlobalInputs.Player.controllers.Mouse.GetLastTimeActive(),
			GlobalInputs.Player.controllers.Keyboard.GetLastTimeActive(),
			GlobalInputs.Player.controllers.Joysticks.Count > 0 ? GlobalInputs.Player.controllers.Joysticks[0].GetLastTimeActive() : 0);

		// Example: last input at 10.0 s, so the UI shows at 11.5 s and hides at 11.7 s.
		bool active = Rewired.ReInput.time.unscaledTime - lastTime < 1.6f;
		if (MouseCursor.Instance)
		{
			MouseCursor.Instance.cursorImage.gameObject.SetActive(active);
		}

		if (QuestionReminderUI.Instance)
		{
			QuestionReminderUI.Instance.canShow = active;
		}


	}
}
