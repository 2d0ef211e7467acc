using Rewired;
using UnityEngine;
using Xunit;
using static UnityEngine.EngineHost;
using static Kit;

// T4 cameras and turning: CameraLerper, FreeCamera, SimplelMouseLook, CameraFacingBillboard, LookTarget, RotateGameObject, EnableCameraDepthInForward.
public class CameraTests
{
    public CameraTests() => TestEngine.Reset();

    [Fact]
    public void CameraLerperPlacesTheCameraBetweenItsEnds()
    {
        var lerper = Add<CameraLerper>("camera");
        lerper.origin = new GameObject("origin").transform;
        lerper.destiny = new GameObject("destiny").transform;
        lerper.destiny.position = new Vector3(0, 10, 4);
        lerper.destiny.rotation = Quaternion.Euler(0, 90, 0);
        lerper.SetPosition(.5f);
        V(new Vector3(0, 5, 2), lerper.transform.position);
        R(new Vector3(0, 45, 0), lerper.transform.rotation);
    }

    [Fact]
    public void FreeCameraTurnsAndFlies()
    {
        FreeCamera cam = null;
        Build(() =>
        {
            cam = Add<FreeCamera>("free");
            cam.XSensitivity = 90; cam.YSensitivity = 180; cam.cameraSpeed = 3; cam.minimumX = -30;
        });
        Assert.False(cam.gameObject.activeSelf);
        cam.gameObject.SetActive(true);
        void Hold(string axis, float value, float seconds) { InputFeed.SetAxis(axis, value); Run(seconds); InputFeed.SetAxis(axis, 0); }
        Hold("Vertical view", 1, 1);
        R(new Vector3(-30, 0, 0), cam.transform.rotation);
        Hold("Vertical view", -1, 5 * Frame);
        Hold("Horizontal view", 1, 1);
        R(new Vector3(0, 90, 0), cam.transform.rotation);
        Hold("Vertical movement", 1, 1);
        V(new Vector3(3, 0, 0), cam.transform.position);
    }

    [Fact]
    public void MouseLookTurnsOrEasesToTheStars()
    {
        GameManager.Instance = Inactive<GameManager>();
        Add<GameSettings>("settings");
        Transform cam = new GameObject("camera").transform;
        cam.localRotation = Quaternion.Euler(-30, 180, 0);
        var look = Add<SimplelMouseLook>("look");
        look.mCamera = cam;
        look.midAngleStars = new Vector3(-40, 200, 0);
        look.Init(cam);
        InputFeed.MoveMouse(5, 0); Step(Frame);
        InputFeed.MoveMouse(0, 100); Step(Frame);
        R(new Vector3(-70, 190, 0), cam.localRotation);
        InputFeed.Device("joystick");
        InputFeed.SetAxis("Horizontal view", 1); Run(3);
        R(new Vector3(-40, 200, 0), cam.localRotation);
    }

    [Fact]
    public void BillboardFollowsTheFpsCameraYawOnly()
    {
        Transform fps = ((GameManager.Instance = Inactive<GameManager>()).FPSCamera = Add<Camera>("fps")).transform;
        fps.rotation = Quaternion.Euler(30, 120, 0);
        var board = Add<CameraFacingBillboard>("board");
        Step(Frame);
        R(new Vector3(0, 120, 0), board.transform.rotation);
        fps.rotation = Quaternion.Euler(-10, 250, 0); Step(Frame);
        R(new Vector3(0, 250, 0), board.transform.rotation);
    }

    [Fact]
    public void LookTargetYawsTowardsItsTargetEachFrame()
    {
        var look = Add<LookTarget>("looker");
        look.target = new GameObject("target").transform;
        look.target.position = new Vector3(5, 3, 5);
        look.updateEveryFrame = true;
        Step(Frame);
        R(new Vector3(0, 45, 0), look.transform.rotation);
        look.target.position = new Vector3(-5, -2, 0); Step(Frame);
        R(new Vector3(0, 270, 0), look.transform.rotation);
    }

    [Fact]
    public void RotateGameObjectSpinsEachPhysicsStep()
    {
        var free = Add<RotateGameObject>("free");
        free.rot_speed_y = 90;
        var local = Add<RotateGameObject>("local");
        local.local = true; local.rot_speed_x = 90; local.rot_speed_y = 45;
        Run(1, .02f);
        R(new Vector3(0, 90, 0), free.transform.rotation);
        R(new Vector3(0, 90, 0), local.transform.rotation);
    }

    [Fact]
    public void DepthInForwardSetsDepthUnlessSet()
    {
        var plain = Add<EnableCameraDepthInForward>("plain").GetComponent<Camera>();
        var normals = Add<Camera>("normals");
        normals.depthTextureMode = DepthTextureMode.DepthNormals;
        normals.gameObject.AddComponent<EnableCameraDepthInForward>(); Step(Frame);
        Assert.Equal((DepthTextureMode.Depth, DepthTextureMode.DepthNormals), (plain.depthTextureMode, normals.depthTextureMode));
    }
}
