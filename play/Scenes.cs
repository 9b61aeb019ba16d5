// The two scenes of the build, made from the game's own scripts with their fields wired as the Unity Inspector held them.
// Art is a blank placeholder: the objects have no mesh.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.Rendering.Universal;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Each scene method runs inside SceneManager.LoadScene after the old objects are cleared and
/// before Awake, so every field a script reads in Awake is already wired.
/// </summary>
public static class Scenes
{
    // Ticks Pitch's testMode in the game scene.
    public static bool testMode;

    // The UI buttons of the loaded scene, by the method their On Click entry names.
    public static readonly Dictionary<string, Action> buttons = new();

    public static void Register()
    {
        // Screen points from the cameras and for the mouse command use this 1920 by 1080 space,
        // centre (960, 540).
        Screen.width = 1920;
        Screen.height = 1080;
        SceneManager.buildSettings.Add(Menu);
        SceneManager.buildSettings.Add(Game);
    }

    static void Buttons(params Action[] clicks)
    {
        // Cleared on each scene build, so after a load only that scene's buttons can be clicked.
        buttons.Clear();
        // The key is the delegate's method name, so menu.startGame is clicked as "startGame"; a
        // second method with the same name would replace the first.
        foreach (var click in clicks) buttons[click.Method.Name] = click;
    }

    // A UI element: an object with a RectTransform of size × size under its parent.
    static T UI<T>(string name, Component parent = null, float size = 0) where T : Component, new()
    {
        // The RectTransform replaces the default Transform, so the parent and rect below land on
        // the object's only transform.
        var rect = new GameObject(name).AddComponent<RectTransform>();
        rect.parent = parent?.transform;
        // With the default size 0 the rect is 0 by 0; the contact indicator passes 100 and gets
        // 100 by 100.
        rect.rect = new Rect { width = size, height = size };
        return rect.gameObject.AddComponent<T>();
    }

    static Camera MainCamera(string name, Vector3 position, Vector3 eulerAngles)
    {
        var camera = new GameObject(name) { tag = "MainCamera" }.AddComponent<Camera>();
        camera.transform.position = position;
        camera.transform.eulerAngles = eulerAngles;
        return camera;
    }

    static GameObject RoofPart(string name, GameObject stadium, Vector3 openPos, Vector3 closedPos)
    {
        var part = new GameObject(name);
        // Parent first, then localPosition, so the part's world position is the stadium's plus
        // openPos; each part starts open.
        part.transform.parent = stadium.transform;
        part.transform.localPosition = openPos;
        var control = part.AddComponent<StadiumControl>();
        control.openPos = openPos;
        control.closedPos = closedPos;
        control.damper = 2;
        return part;
    }

    static void Menu()
    {
        var menu = new GameObject("MenuController").AddComponent<MenuController>();
        menu.launchCanvas = UI<Canvas>("LaunchCanvas");
        menu.gameModeCanvas = UI<Canvas>("GameModeCanvas");
        menu.aboutCanvas = UI<Canvas>("AboutCanvas");
        menu.stadiumSelectCanvas = UI<Canvas>("StadiumSelectCanvas");
        Buttons(menu.launch, menu.gameSelect, menu.credits, menu.stadiumSelect, menu.oakStadium, menu.poloGrounds, menu.byteLife, menu.startGame);

        // Default position and angles put the pan camera at the origin; it is the menu's only
        // tagged camera, so Camera.main there is this one, never the swivel camera.
        var pan = MainCamera("PanCamera", default, default).gameObject.AddComponent<CameraPanOakGrove>();
        pan.startPos1 = new(-6, 2, -6);
        pan.endPos1 = new(-3, 2, -6);
        pan.rot1 = new(10, 30, 0);
        pan.startPos2 = new(0, 4, -7);
        pan.endPos2 = new(0, 2, -4);
        pan.rot2 = new(20, 0, 0);
        pan.startPos3 = new(6, 2, -6);
        pan.endPos3 = new(3, 2, -6);
        pan.rot3 = new(10, -30, 0);
        pan.damper = 0.1f;

        var swivel = new GameObject("SwivelCamera").AddComponent<CameraSwivel>();
        swivel.gameObject.AddComponent<Camera>();
        swivel.startPos = new(0, 1, -4);
        swivel.speed = 0.01f;
        swivel.factor = 20;
    }

    static void Game()
    {
        // All three stadiums start active and share the tag, so the land command hits OakStadium,
        // the first created, unless it is deactivated.
        var oak = new GameObject("OakStadium") { tag = "Stadium" };
        var polo = new GameObject("PoloGrounds") { tag = "Stadium" };
        var ringo = new GameObject("Ringo") { tag = "Stadium" };
        var roof = ringo.AddComponent<RingoManager>();
        roof.window1 = RoofPart("Window1", ringo, new(-10, 3, 6), new(-10, 3, 4));
        roof.window2 = RoofPart("Window2", ringo, new(-10, 3, -6), new(-10, 3, -4));
        roof.window3 = RoofPart("Window3", ringo, new(-4, 3, 9), new(-4, 3, 7));
        roof.window4 = RoofPart("Window4", ringo, new(-4, 3, -9), new(-4, 3, -7));
        // Open and closed positions differ only in z: Roof1 slides from z 12 to z 5, Window1 from
        // 6 to 4.
        roof.roof1 = RoofPart("Roof1", ringo, new(-5, 6, 12), new(-5, 6, 5));
        roof.roof2 = RoofPart("Roof2", ringo, new(-5, 6, -12), new(-5, 6, -5));

        var ball = new GameObject("Baseball");
        // Gravity off, so the physics step in Engine.Frame moves the ball only by its velocity
        // while useGravity stays false.
        ball.AddComponent<Rigidbody>().useGravity = false;
        var baseball = ball.AddComponent<Baseball>();
        // Added after Baseball, so on this object it is called after Baseball in each frame and in
        // each SendMessage.
        ball.AddComponent<TestingBalls>();
        baseball.OakStadium = oak;
        baseball.PoloGrounds = polo;
        baseball.Ringo = ringo;
        baseball.timeDelay = 100;

        var managerObject = new GameObject("GameManager");
        var manager = managerObject.AddComponent<GameManager>();
        var pitch = managerObject.AddComponent<Pitch>();
        var over = managerObject.AddComponent<OverScreen>();
        over.GameManager = pitch.GameManager = baseball.gameManager = managerObject;
        manager.Baseball = pitch.baseball1 = ball;
        pitch.testMode = testMode;
        // Linear here: 0 gives 5, 1 gives 2, 0.5 gives 3.5.
        pitch.hitSpeedCurve = new AnimationCurve(new Keyframe(0, 5), new Keyframe(1, 2));
        // Symmetric about 0: 0 gives 1, 12.5 or -12.5 gives 0.75, and anything beyond 25 either
        // way stays at 0.5.
        pitch.heightSpeedCurve = new AnimationCurve(new Keyframe(-25, 0.5f), new Keyframe(0, 1), new Keyframe(25, 0.5f));
        pitch.maxAngle = 45;
        pitch.heightFactor = 1500;
        pitch.ballScale = new(0.02f, 0.02f, 0.02f);
        pitch.pitcherPosition = ball.transform.position = new(-1.7f, 0.3f, 0);
        Buttons(over.Again, over.Menu, roof.closeStadium);

        // Yaw -90 points the view along -x, at the pitcher at x -1.7; created before the follow
        // camera, and with that one disabled, it is Camera.main.
        var plateCam = MainCamera("PlateCamera", new(0.3f, 0.344f, 0), new(0, -90, 0));
        plateCam.nearClipPlane = 0.01f;
        var followCam = MainCamera("FollowCamera", new(0.8f, 0.6f, 0), new(10, -90, 0));
        // Disabled cameras are skipped by Camera.main, so the plate camera stays main until this
        // is enabled.
        followCam.enabled = false;
        var follow = followCam.gameObject.AddComponent<Follow>();
        follow.target = follow._baseball = ball;
        follow.offset = new(0.8f, 0.3f, 0);
        follow.damper = 0.1f;
        pitch.plateCam = plateCam;
        pitch.followCam = manager.followCam = followCam;

        var hitZone = new GameObject("HitZone") { tag = "HitZone" };
        // Level with the plate camera and 0.422 in front of it, so it projects to screen centre: d
        // = (-0.422, 0, 0), the right and up dots are 0, giving (960, 540).
        hitZone.transform.position = new(-0.122f, 0.344f, 0);
        hitZone.AddComponent<CapsuleCollider>().height = 3;
        var bat = hitZone.AddComponent<HitZone>();
        bat.cam = plateCam;
        pitch.hitzone = hitZone;
        // Each trigger object's tag equals its name, for "enter TooLate", "enter Backstop" or
        // "enter Homerun".
        foreach (var zone in new[] { "TooLate", "Backstop", "Homerun" }) new GameObject(zone) { tag = zone }.AddComponent<Collider>();

        var derby = manager.derbyCanvas = UI<Canvas>("DerbyCanvas");
        manager.homerunCounter = UI<Text>("RunsCounter", derby);
        manager.outCounter = UI<Text>("OutsCounter", derby);
        manager.homerunText = UI<Text>("HomerunText", derby);
        manager.outText = UI<Text>("OutText", derby);
        manager.homerunContainer = UI<Image>("DistanceContainer", derby);
        manager.homerunMarker = UI<Image>("DistanceMarker", manager.homerunContainer);
        manager.homerunDistance = UI<Text>("DistanceText", manager.homerunContainer);
        manager.homerunMarker.enabled = manager.homerunDistance.enabled = false;
        pitch.plateIndicator = UI<Image>("PlateIndicator", derby);
        pitch.pci = UI<Image>("ContactIndicator", derby, 100);
        pitch.pci.gameObject.AddComponent<PCI>();
        pitch.outputArea = UI<Image>("OutputArea", derby, 200).gameObject;
        pitch.outputPCI = UI<Image>("OutputPCI", pitch.outputArea.transform, 20).gameObject;
        bat.lowSensWarning = UI<Text>("LowSensWarning", derby);
        bat.lowSensWarning.text = "Low sensitivity";
        bat.lowSensWarning.gameObject.SetActive(false);

        manager.gameOverCanvas = UI<Canvas>("GameOverCanvas");
        manager.homerunOutput = UI<Text>("HomerunOutput", manager.gameOverCanvas);

        var options = pitch.optionsCanvas = UI<Canvas>("OptionsCanvas");
        // The options canvas starts inactive, so its toggles are inactive in hierarchy; the toggle
        // command still finds them by name and fires their listeners.
        options.gameObject.SetActive(false);
        var volume = new GameObject("Volume");
        volume.AddComponent<Volume>().profile = new VolumeProfile { components = { new Bloom(), new WhiteBalance(), new ColorAdjustments(), new Vignette(), new Tonemapping() } };
        var toggles = volume.AddComponent<Toggles>();
        toggles.r = new UniversalRenderer();
        toggles.light = new GameObject("Light").AddComponent<Light>();
        toggles.light.shadows = LightShadows.Hard;
        // Each toggle starts on, so "toggle bloomB on" changes nothing and calls no listener;
        // "off" does.
        toggles.bloomB = UI<Toggle>("bloomB", options);
        toggles.antialiasingB = UI<Toggle>("antialiasingB", options);
        toggles.vignetteB = UI<Toggle>("vignetteB", options);
        toggles.colorCorrectionB = UI<Toggle>("colorCorrectionB", options);
        toggles.toneMappingB = UI<Toggle>("toneMappingB", options);
        toggles.shadowsB = UI<Toggle>("shadowsB", options);
    }
}
