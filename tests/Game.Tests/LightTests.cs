/*
 * Steps the engine by single frames or by seconds and checks four light components as they tween
 * intensity, scale and range. The constructor resets the engine before each test.
 */
using UnityEngine;
using Xunit;
using static UnityEngine.EngineHost;
using static Kit;

// T4 lights: PointLightBlink, LightIntensityModifier, LampManager, StarsLight.
public class LightTests
{
    public LightTests() => TestEngine.Reset();

    [Fact]
    public void PointLightBlinkRisesAndFlickers()
    {
        var light = Add<Light>("lamp");
        // Intensity starts low. After five seconds the multiplier is 1 and intensity is between
        // 5.9 and 8, and it still changes over 0.2 seconds.
        var blink = light.gameObject.AddComponent<PointLightBlink>();
        Step(Frame);
        Assert.InRange(light.intensity, -2f, 1f);
        Run(5);
        Assert.Equal(1f, blink.intensityMultiplier, .01f);
        float before = light.intensity;
        Assert.InRange(before, 5.9f, 8f);
        Run(.2f);
        Assert.NotEqual(before, light.intensity);
    }

    [Fact]
    public void LightIntensityModifierDimsAtStartAndTurnsOn()
    {
        var mod = Add<LightIntensityModifier>("fire");
        mod.light = mod.gameObject.AddComponent<Light>();
        // The flame starts at scale 0.2 with a dim light. TurnOnLight(1) brings it to full scale
        // and brighter.
        mod.flame = new GameObject("flame");
        Run(1.5f);
        V(Vector3.one * .2f, mod.flame.transform.localScale);
        Assert.InRange(mod.light.intensity, .149f, .201f);
        mod.TurnOnLight(1); Run(1.5f);
        V(Vector3.one, mod.flame.transform.localScale);
        Assert.InRange(mod.light.intensity, .74f, 1.001f);
    }

    [Fact]
    public void LampManagerScalesTheLampsAndSetsTheirBlink()
    {
        Transform lamp = new GameObject("lamp").transform;
        lamp.localScale = Vector3.zero;
        var point = Add<Light>("point");
        point.gameObject.AddComponent<PointLightBlink>();
        var manager = Add<LampManager>("lamps");
        // TurnDoorLightsOn(1) scales each lamp to one and lifts its blinking light. Passing 0
        // scales the lamp to zero and dims the light.
        manager.doorLights = new[] { lamp };
        manager.doorPointLights = new[] { point };
        LampManager.Instance.TurnDoorLightsOn(1); Run(1.2f);
        V(Vector3.one, lamp.localScale);
        Assert.InRange(point.intensity, 5f, 7.5f);
        LampManager.Instance.TurnDoorLightsOn(0); Run(1.2f);
        V(Vector3.zero, lamp.localScale);
        Assert.InRange(point.intensity, -2f, .7f);
    }

    [Fact]
    public void StarsLightStartsDarkAndTweensItsRange()
    {
        var light = Add<Light>("stars");
        // StarsLight starts at range 0, and SetLightRange(6) reaches 6 within 1.1 seconds.
        light.gameObject.AddComponent<StarsLight>(); Step(Frame);
        Assert.Equal(0f, light.range);
        StarsLight.Instance.SetLightRange(6); Run(1.1f);
        Assert.Equal(6f, light.range, .001f);
    }
}
