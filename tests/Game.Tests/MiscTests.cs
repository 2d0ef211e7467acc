/*
 * Builds each component on bare GameObjects and sets its fields by hand. It then steps the engine
 * by frames or seconds and checks what the component did to transforms, materials, effects or
 * sibling components. Call invokes the private Reset and OnValidate messages directly through
 * reflection.
 */
using System.Reflection;
using Rewired;
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;
using UnityStandardAssets.Characters.FirstPerson;
using Xunit;
using static UnityEngine.EngineHost;
using static Kit;

// T4 misc: WaterDetection, ExampleWheelController, Basics, Sequences, CandleOptimizer, RockOptimizer, PlayerViewRitual, SimpleEdge, DistortionController, ChoiceDetector.
public class MiscTests
{
    public MiscTests() => TestEngine.Reset();

    /// <summary>
    /// Looks up a non-public, parameterless instance method by name. If the name is absent,
    /// GetMethod gives null and the call throws.
    /// </summary>
    static void Call(object o, string method) => o.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(o, null);

    [Fact]
    public void WaterDetectionPicksTheSteps()
    {
        // A flat water box sits at the origin and a rock 20 units away. Standing one unit above
        // each decides whether footsteps use the water or land clips, checked by reference.
        var water = Add<BoxCollider>("water");
        water.size = new Vector3(10, .2f, 10);
        water.gameObject.layer = LayerMask.NameToLayer("Water");
        Add<BoxCollider>("rock").transform.position = new Vector3(20, 0, 0);
        var fpc = Add<FirstPersonController>("player");
        fpc.transform.position = new Vector3(0, 1, 0);
        var detect = fpc.gameObject.AddComponent<WaterDetection>();
        detect.waterWalk = new[] { AudioClip.Create("splash", 1, 1, 44100, false) };
        detect.landWalk = new[] { AudioClip.Create("step", 1, 1, 44100, false) };
        detect.waterLayer = LayerMask.GetMask("Water");
        Step(Frame);
        Assert.Same(detect.waterWalk, fpc.m_FootstepSounds);
        fpc.transform.position = new Vector3(20, 1, 0); Step(Frame);
        Assert.Same(detect.landWalk, fpc.m_FootstepSounds);
    }

    [Fact]
    public void WheelSpinsByTheArrowsAndShowsItsSpin()
    {
        var body = Add<Rigidbody>("wheel");
        var blur = Add<MeshRenderer>("blur");
        blur.sharedMaterial = Mat();
        var wheel = body.gameObject.AddComponent<ExampleWheelController>();
        wheel.acceleration = 10; wheel.motionVectorRenderer = blur;
        // Holding up for one second at acceleration 10 gives -6 on x with a blur amount of 0.06.
        // Four seconds more reach -30, and the blur stops at 0.25.
        InputFeed.HoldKey(KeyCode.UpArrow); Run(1);
        Assert.Equal(-6f, body.angularVelocity.x, .01f);
        Assert.Equal(.06f, blur.material.GetFloat("_MotionAmount"), .001f);
        Run(4);
        Assert.Equal(-30f, body.angularVelocity.x, .05f);
        Assert.Equal(.25f, blur.material.GetFloat("_MotionAmount"));
    }

    [Fact]
    public void BasicsMovesBothCubesThereAndBack()
    {
        var basics = Add<Basics>("basics");
        Transform a = basics.cubeA = new GameObject("A").transform, b = basics.cubeB = new GameObject("B").transform;
        b.position = new Vector3(0, 0, 3);
        // After one second both cubes are offset by (-2, 2, 0) from where they started, and after
        // two they are back.
        Run(1);
        V(new Vector3(-2, 2, 0), a.position);
        V(new Vector3(-2, 2, 3), b.position);
        Run(1);
        V(Vector3.zero, a.position);
        V(new Vector3(0, 0, 3), b.position);
    }

    [Fact]
    public void SequencePlaysAndYoyosFourTimes()
    {
        Transform t = Add<Sequences>("sequences").target = new GameObject("cube").transform;
        // At one second the cube is at (3, 2, 0). At two it is at (4, 2, 0), turned 135 degrees
        // and flattened to 0.2 in y, and once the loops end it is back at the origin with unit
        // scale and no rotation.
        Run(1);
        V(new Vector3(3, 2, 0), t.position);
        Run(1);
        V(new Vector3(4, 2, 0), t.position);
        R(new Vector3(0, 135, 0), t.rotation);
        V(new Vector3(1, .2f, 1), t.localScale);
        Run(6.5f);
        V(Vector3.zero, t.position);
        V(Vector3.one, t.localScale);
        R(Vector3.zero, t.rotation);
    }

    [Fact]
    public void OptimizersCopyTheMaterialOnResetAndOnValidate()
    {
        Texture normal = new Texture2D(1, 1);
        var mat = Mat();
        // The source material holds a color, threshold, steps and a normal map. Reset copies them
        // into each component's fields and puts the plain default material on the renderer.
        mat.SetColor("_DiffuseColor", Color.red); mat.SetFloat("_node_2444", .3f); mat.SetFloat("_Steps", 4); mat.SetTexture("_Normal", normal);
        var plain = Mat();
        var candle = Add<CandleOptimizer>("candle");
        var rock = Add<MeshRenderer>("rock").gameObject.AddComponent<RockOptimizer>();
        MeshRenderer cr = candle.GetComponent<MeshRenderer>(), rr = rock.GetComponent<MeshRenderer>();
        cr.sharedMaterial = rr.sharedMaterial = mat;
        candle.defaultMat = rock.defaultMat = plain;
        Call(candle, "Reset"); Call(rock, "Reset");
        Assert.Equal((Color.red, .3f, plain), (candle.color, candle.threshold, cr.sharedMaterial));
        Assert.Equal((Color.red, .3f, 4f, normal, plain), (rock.color, rock.threshold, rock.steps, rock.normal, rr.sharedMaterial));
        // OnValidate pushes the edited fields into each renderer's property block, together with
        // the unedited threshold and normal.
        candle.color = rock.color = Color.green;
        rock.steps = 8;
        Call(candle, "OnValidate"); Call(rock, "OnValidate");
        var b = new MaterialPropertyBlock();
        cr.GetPropertyBlock(b);
        Assert.Equal((Color.green, .3f), (b.GetColor("_DiffuseColor"), b.GetFloat("_node_2444")));
        rr.GetPropertyBlock(b);
        Assert.Equal((Color.green, .3f, 8f, normal), (b.GetColor("_DiffuseColor"), b.GetFloat("_node_2444"), b.GetFloat("_Steps"), b.GetTexture("_Normal")));
    }

    [Fact]
    public void RitualViewEasesTheAberration()
    {
        // A fresh profile starts with aberration at 1. The ritual view eases it to about 0.21
        // after one second and to 0.1 after four.
        var volume = Add<PostProcessVolume>("volume");
        volume.profile = ScriptableObject.CreateInstance<PostProcessProfile>();
        var aberration = volume.profile.AddSettings<ChromaticAberration>();
        aberration.intensity.value = 1;
        Add<Camera>("ritual camera").gameObject.AddComponent<PlayerViewRitual>();
        Run(1);
        Assert.InRange(aberration.intensity.value, .2f, .23f);
        Run(3);
        Assert.Equal(.1f, aberration.intensity.value, .002f);
    }

    [Fact]
    public void SimpleEdgeDrawsALineBetweenItsStars()
    {
        var edge = Add<SimpleEdge>("edge");
        edge.StarA = Add<Star>("A");
        edge.StarB = Add<Star>("B");
        edge.StarA.transform.position = new Vector3(1, 2, 3);
        edge.StarB.transform.position = new Vector3(-4, 5, 6);
        // SetPoints gives the line two positions, one at each star's world position.
        edge.SetPoints();
        var line = edge.GetComponent<LineRenderer>();
        Assert.Equal(2, line.positionCount);
        V(new Vector3(1, 2, 3), line.GetPosition(0));
        V(new Vector3(-4, 5, 6), line.GetPosition(1));
    }

    [Fact]
    public void DistortionHidesAtStartThenShows()
    {
        var d = Add<DistortionController>("distortion");
        d.filter = Add<MeshRenderer>("filter");
        d.filter.sharedMaterial = Mat();
        d.icon = Add<SpriteRenderer>("icon");
        d.icon.sharedMaterial = Mat();
        d.icon.material.SetFloat("_Threshold", 1);
        // At start the filter's _XTime goes to 1 and the icon's _Threshold to 0 within about two
        // seconds. Show reverses both.
        Run(2.1f);
        Assert.Equal((1f, 0f), (d.filter.material.GetFloat("_XTime"), d.icon.material.GetFloat("_Threshold")));
        DistortionController.Instance.Show(); Run(2.1f);
        Assert.Equal((0f, 1f), (d.filter.material.GetFloat("_XTime"), d.icon.material.GetFloat("_Threshold")));
    }

    [Fact]
    public void AHeldChoiceGrowsThenReportsToItsCharacter()
    {
        var character = Add<NarrativeCharacter>("character");
        // The character is disabled so its own Update does not run during the test.
        character.enabled = false;
        var yes = character.cdYes = Add<ChoiceDetector>("yes");
        yes.gameObject.AddComponent<BoxCollider>();
        yes.mCharacter = character;
        character.yesSecondPosition = new Vector3(0, 1, 0);
        int frames = 0;
        // Fifteen frames of hits grow the button to 1.5 scale. Hitting on, yesState becomes 1
        // after 31 or 32 frames and the scale returns to 1.
        for (; frames < 15; frames++) { yes.Hit(); Step(Frame); }
        V(Vector3.one * 1.5f, yes.transform.localScale);
        for (; character.yesState == 0 && frames < 60; frames++) { yes.Hit(); Step(Frame); }
        Assert.InRange(frames, 31, 32);
        Assert.Equal(1, character.yesState);
        V(Vector3.one, yes.transform.localScale);
        // The button then moves near yesSecondPosition with its collider still on. Later hits
        // leave the scale at 1 and yesState at 1.
        Run(.6f);
        V(new Vector3(0, 1, 0), yes.transform.localPosition, .07f);
        Assert.True(yes.GetComponent<BoxCollider>().enabled);
        yes.Hit(); Step(Frame); Run(1);
        V(Vector3.one, yes.transform.localScale);
        yes.Hit();
        Assert.Equal(1, character.yesState);
    }
}
