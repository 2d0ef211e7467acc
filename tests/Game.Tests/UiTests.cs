/*
 * Checks the menu and interface components one by one, each built on a fresh engine with its
 * RectTransform objects made by Ui and its time moved by Step and Run. Input comes through
 * InputFeed presses, scenes through RegisterScene and LoadScene, and private settings through
 * FieldSetter's Set.
 */
using Rewired;
using Rewired.Integration.UnityUI;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static UnityEngine.EngineHost;
using static Kit;

// T4 UI: AnimatedUI, GE_ToggleFullScreenUI, BlackFadeMenu, BackButtonClicker, EventSystemChecker, ShowCursor, GE_UIResponder, AlphaButtonClickMask, MouseInputSetter, ConstellationDescription.
public class UiTests
{
    public UiTests() => TestEngine.Reset();

    /// <summary>
    /// Objects get a RectTransform from the start; SetParent with false keeps the local layout
    /// rather than the world position, and a null parent leaves the object at the root.
    /// </summary>
    static T Ui<T>(string name, Transform parent = null) where T : Component
    {
        var go = new GameObject(name, typeof(RectTransform));
        go.transform.SetParent(parent, false);
        return go.AddComponent<T>();
    }

    [Fact]
    public void AnimatedUIChasesItsTargetTime()
    {
        var scaler = Ui<CanvasScaler>("canvas");
        scaler.referenceResolution = new Vector2(1920, 1080);
        var ui = Ui<AnimatedUI>("panel", scaler.transform)
            .Set("yPosition", AnimationCurve.Linear(0, 0, 1, .5f)).Set("useYAnimation", true).Set("Linear", true);
        var rt = (RectTransform)ui.transform;
        rt.anchoredPosition = new Vector2(30, 0);
        ui.targetTime = 1; Run(.1f);
        // The canvas height of 1080 scales the curve: 270 is 0.25 × 1080, the curve's value at
        // time 0.5, so the animation covers half its way to the target in 0.1 s; by 0.3 s it
        // reaches 0.5 × 1080 = 540 while x stays at 30.
        Assert.Equal(270f, rt.anchoredPosition.y, .1f);
        Run(.2f);
        Assert.Equal((30f, 540f), (rt.anchoredPosition.x, rt.anchoredPosition.y));
        // SetAnimationAtTime jumps straight to the given time without waiting for a frame.
        ui.SetAnimationAtTime(0);
        Assert.Equal(0f, rt.anchoredPosition.y);
    }

    [Fact]
    public void BlackFadeFadesInThenLoadsTheGame()
    {
        RegisterScene("menu", () => { });
        RegisterScene("game", () => new GameObject("game root"));
        LoadScene(0);
        var fade = Ui<Image>("fade");
        fade.color = Color.clear;
        // Halfway through the one-second fade the alpha is 0.5 and the menu scene is still active;
        // the game scene loads only after the fade ends.
        fade.gameObject.AddComponent<BlackFadeMenu>().StartFade(1, 1); Run(.5f);
        Assert.Equal(.5f, fade.color.a, .02f);
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Run(.6f);
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Assert.NotNull(GameObject.Find("game root"));
    }

    [Fact]
    public void BackButtonClickerClicksOnBackUI()
    {
        int clicks = 0;
        var button = Ui<Button>("back");
        button.onClick.AddListener(() => clicks++);
        // Without a Back UI press, frames alone click nothing.
        button.gameObject.AddComponent<BackButtonClicker>(); Run(.2f);
        Assert.Equal(0, clicks);
        InputFeed.Press("Back UI"); Run(.2f);
        Assert.Equal(1, clicks);
    }

    [Fact]
    public void EventSystemCheckerAddsOneForcedSystem()
    {
        // Two checkers still leave one EventSystem, with its input module forced active.
        Add<EventSystemChecker>("checker");
        Add<EventSystemChecker>("checker 2");
        EventSystem[] systems = Object.FindObjectsOfType<EventSystem>();
        Assert.Single(systems);
        Assert.True(systems[0].GetComponent<StandaloneInputModule>().forceModuleActive);
    }

    [Fact]
    public void ShowCursorUnlocksAndShowsTheCursor()
    {
        Cursor.lockState = CursorLockMode.Locked;
        Cursor.visible = false;
        Add<ShowCursor>("menu"); Step(Frame);
        Assert.Equal((CursorLockMode.None, true), (Cursor.lockState, Cursor.visible));
    }

    [Fact]
    public void UIResponderSetsTheTitleAndOpensTheURL()
    {
        var title = Ui<Text>("Text Package Title");
        var responder = Add<GE_UIResponder>("responder");
        responder.m_PackageTitle = "Star Reader";
        responder.m_TargetURL = "example.org/stars";
        Step(Frame);
        Assert.Equal("Star Reader", title.text);
        var output = new System.IO.StringWriter();
        var console = System.Console.Out;
        // OpenURL is read from the console output, which is redirected only around the call and
        // then put back.
        System.Console.SetOut(output);
        responder.OnButton_AssetName();
        System.Console.SetOut(console);
        Assert.Contains("OpenURL: example.org/stars", output.ToString());
    }

    [Fact]
    public void AlphaMaskPassesClicksWhereOpaque()
    {
        var tex = new Texture2D(2, 1);
        // Only the right pixel is set to white; points 25 units on either side of the centre land
        // on the left and right pixels.
        tex.SetPixel(1, 0, Color.white);
        var image = Ui<Image>("button");
        image.sprite = Sprite.Create(tex, new Rect(0, 0, 2, 1), new Vector2(.5f, .5f));
        var mask = image.gameObject.AddComponent<AlphaButtonClickMask>();
        Step(Frame);
        Assert.False(mask.IsRaycastLocationValid(new Vector2(-25, 0), null));
        Assert.True(mask.IsRaycastLocationValid(new Vector2(25, 0), null));
    }

    [Fact]
    public void MouseInputSetterAllowsTheMouse()
    {
        Add<GameSettings>("settings");
        var module = Add<RewiredStandaloneInputModule>("events");
        module.allowMouseInput = false;
        Add<MouseInputSetter>("setter").module = module; Step(Frame);
        Assert.True(module.allowMouseInput);
    }

    [Fact]
    public void DescriptionFadesInWhileActiveThenOut()
    {
        var text = Ui<TextMeshProUGUI>("description");
        text.alpha = 0;
        var description = text.gameObject.AddComponent<ConstellationDescription>();
        // The alpha rises by about one per second, reaching 0.5 at half a second and holding at 1
        // once full, then falls back to 0 within 1.1 seconds.
        description.Activate(true); Run(.5f);
        Assert.Equal(.5f, text.alpha, .02f);
        Run(1);
        Assert.Equal(1f, text.alpha);
        description.Activate(false); Run(1.1f);
        Assert.Equal(0f, text.alpha);
    }

    [Fact]
    public void FullScreenToggleSwitchesBetweenTheWindowAndTheDisplay()
    {
        Screen.SetResolution(800, 600, false);
        // Each change is read after a Step, so the new screen mode is in effect; the second toggle
        // brings back the 800 × 600 window.
        Step(Frame);
        var toggle = Add<GE_ToggleFullScreenUI>("toggle");
        Step(Frame);
        toggle.OnButton_ToggleFullScreen();
        Step(Frame);
        Assert.True(Screen.fullScreen);
        Assert.Equal(1920, Screen.width);
        toggle.OnButton_ToggleFullScreen();
        Step(Frame);
        Assert.False(Screen.fullScreen);
        Assert.Equal((800, 600), (Screen.width, Screen.height));
    }
}
