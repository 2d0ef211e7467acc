/*
 * Checks the reflection-probe components one at a time in an empty scene, building each with Kit's
 * Add helper and moving frames with Step and Run. Bake counts come from Renders, so each assertion
 * is the number of probe renders an action caused.
 */
using System;
using UnityEngine;
using Xunit;
using static UnityEngine.EngineHost;
using static Kit;

// T4 reflections: ReflectionProbeManager, ReflectionProbeController, ReflectionProbeBehaviour, ReflectionHints, DayLightController.
public class ReflectionTests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so every test starts from an empty engine.
    /// </summary>
    public ReflectionTests() => TestEngine.Reset();

    static ReflectionProbeController Controller(string name)
    {
        var c = Add<ReflectionProbeController>(name);
        c.target = c.gameObject.AddComponent<ReflectionProbe>();
        return c;
    }

    static ReflectionProbeManager Manager()
    {
        var m = Add<ReflectionProbeManager>("probes");
        m.main = Controller("main"); m.wall1 = Controller("wall1"); m.wall2 = Controller("wall2");
        return m;
    }

    /// <summary>
    /// The second read counts itself, hence the minus one: a total of 5 before, three renders in
    /// act and 9 after give 9 - 5 - 1 = 3.
    /// </summary>
    static int Renders(Action act)
    {
        var probe = Add<ReflectionProbe>("counter");
        int before = probe.RenderProbe();
        act();
        return probe.RenderProbe() - before - 1;
    }

    [Fact]
    public void ManagerBakesAllThenTheMainWhenAsked()
    {
        ReflectionProbeManager m = Manager();
        // The first frame bakes each of the three controllers once; later frames bake nothing
        // until updateMain turns on, and then main bakes once per frame.
        Assert.Equal(3, Renders(() => Step(Frame)));
        Assert.Equal(0, Renders(() => Run(10 * Frame)));
        m.updateMain = true;
        Assert.Equal(10, Renders(() => Run(10 * Frame)));
    }

    [Fact]
    public void ControllerBakesEachFrameForTheGivenSeconds()
    {
        ReflectionProbeController c = Controller("probe");
        Step(Frame);
        // Half a second is about fifteen frames, and the range lets the last frame fall on either
        // side.
        Assert.InRange(Renders(() => { c.BakeForSeconds(.5f); Run(.5f); }), 15, 16);
        Assert.Equal(0, Renders(() => Run(.5f)));
    }

    [Fact]
    public void ProbeBehaviourFollowsItsTarget()
    {
        var b = Add<ReflectionProbeBehaviour>("probe");
        b.target = new GameObject("window");
        b.probe = b.gameObject.AddComponent<ReflectionProbe>();
        b.target.SetActive(false); Step(Frame);
        Assert.False(b.probe.enabled);
        b.target.SetActive(true); Step(Frame);
        Assert.True(b.probe.enabled);
    }

    [Fact]
    public void ReflectionHintsHideWhileTheTargetIsActive()
    {
        var hints = Add<ReflectionHints>("hints");
        var hint = hints.gameObject.AddComponent<MeshRenderer>();
        hints.target = new GameObject("probe");
        hints.target.SetActive(false); Step(Frame);
        Assert.True(hint.enabled);
        hints.target.SetActive(true); Step(Frame);
        Assert.False(hint.enabled);
        hints.target.SetActive(false); Step(Frame);
        Assert.True(hint.enabled);
    }

    [Fact]
    public void DayLightHidesThenRebakesWhenOn()
    {
        Manager();
        Add<DayLightController>("daylight"); Step(Frame);
        GameObject day = DayLightController.Instance.gameObject;
        Assert.False(day.activeSelf);
        Assert.Equal(3, Renders(() => day.SetActive(true)));
    }
}
