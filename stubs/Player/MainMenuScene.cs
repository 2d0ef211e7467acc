// Scene 0, the main menu, built in code as the scene file would hold it: the settings and language
// objects that outlive the scene, the menu panels, and the listeners the buttons, sliders and
// dropdown call.
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using static SceneKit;

static class MainMenuScene
{
    public static void Build()
    {
        Persistent();
        Obj("Main Camera").Add<Camera>().tag = "MainCamera";
        EventSystem eventSystem = Obj("EventSystem").Add<EventSystem>();
        eventSystem.gameObject.Add<Rewired.Integration.UnityUI.RewiredStandaloneInputModule>();

        Transform canvas = Ui("Canvas", null).Add<CanvasScaler>().transform;
        MainMenuFunctions menu = null;
        GameObject main = Ui("Main panel", canvas), options = Ui("Options panel", canvas), check = Ui("Check delete", canvas);
        options.SetActive(false);
        check.SetActive(false);

        Button continueButton = MakeButton("Continue", main.transform, "Continue", "Continuar", () => menu.OnContinue());
        Button newGameButton = MakeButton("New Game", main.transform, "New game", "Nueva partida", () => menu.OnNewGame());
        MakeButton("Options", main.transform, "Options", "Opciones", () => { main.SetActive(false); options.SetActive(true); menu.OnOptions(); });
        MakeButton("Exit", main.transform, "Exit", "Salir", () => menu.OnExit());
        TMP_Dropdown language = Ui("Language", main.transform).Add<TMP_Dropdown>();
        language.options = new List<TMP_Dropdown.OptionData> { new TMP_Dropdown.OptionData("English"), new TMP_Dropdown.OptionData("Español") };
        language.onValueChanged.AddListener(i => menu.OnLenguageSelected(language));

        Slider sfx = MakeSlider("SFX", options.transform, s => menu.OnSFXVolumeValueChange(s));
        Slider music = MakeSlider("Music", options.transform, s => menu.OnMusicVolumeValueChange(s));
        Slider master = MakeSlider("Master", options.transform, s => menu.OnMasterVolumeValueChange(s));
        Slider mouse = MakeSlider("Mouse", options.transform, s => menu.OnMouseValueChange(s));
        MakeButton("Back", options.transform, "Back", "Volver", () => { menu.OnBackOptions(); options.SetActive(false); main.SetActive(true); menu.SelectMainMenuButton(); })
            .gameObject.Add<BackButtonClicker>();

        Label("Question", check.transform).gameObject.Multilanguage<MenuElement>("Delete the saved game?", "¿Borrar la partida guardada?");
        Button yes = MakeButton("Yes", check.transform, "Yes", "Sí", () => menu.OnYes());
        MakeButton("No", check.transform, "No", "No", () => { check.SetActive(false); main.SetActive(true); menu.OnNo(); menu.SelectMainMenuButton(); });

        // The menu's object comes after the texts it translates, so their Start has run before its own.
        menu = Obj("MainMenu").Add<MainMenuFunctions>();
        menu.continueButton = continueButton;
        menu.newGameButton = newGameButton;
        menu.language = language;
        menu.SFX = sfx;
        menu.Music = music;
        menu.Master = master;
        menu.Mouse = mouse;
        menu.yesButton = yes;

        menu.mainPanel = main;
        menu.checkDeleteSave = check;
        menu.blackFade = MakeImage("Black fade", canvas, new Color(0, 0, 0, 0));
        menu.eventSystem = eventSystem;
        menu.defaultMain = menu.newGameButton;
        menu.defaultOptions = menu.SFX;
        menu.defaultCheck = menu.yesButton;
        menu.cursorImage = Art<Texture2D>("cursor");
    }

    // GameSettings and LanguageManager keep themselves across scenes; a later copy removes itself.
    public static void Persistent()
    {
        Obj("GameSettings").Add<GameSettings>().audioMixer = new AudioMixer { name = "Mixer" };
        Obj("LanguageManager").Add<LanguageManager>().language = LANGUAGES.EN;
    }
}
