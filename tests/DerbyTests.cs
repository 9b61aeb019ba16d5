/*
 * Tests load the menu and game scenes, drive them with text commands sent to Host.Run (frames,
 * mouse, button, key, click, enter, land, toggle) and check objects looked up by name in
 * Engine.objects. Helpers open the game scene with a chosen stadium pref, advance a pitch to a set
 * x and swing at the ball's screen point. Every test begins with its own LoadScene call. The tests
 * share PlayerPrefs, Scenes.testMode and the active scene, so they must not run at the same time.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test loads the scenes that play/ builds and drives them with the start's own commands.
public class DerbyTests
{
    /// <summary>
    /// A static constructor runs before any member of the class is used, so registration comes
    /// before every LoadScene call below.
    /// </summary>
    static DerbyTests() => Scenes.Register();

    /// <summary>
    /// Commands run strictly in the order given, so one call with several lines acts the same as
    /// several calls in a row.
    /// </summary>
    static void Run(params string[] lines)
    {
        foreach (var line in lines) Host.Run(line);
    }

    /// <summary>
    /// First throws when no object has that name, so a renamed object fails the test here; if names
    /// repeat, the earliest in Engine.objects wins.
    /// </summary>
    static GameObject Obj(string name) => Engine.objects.First(o => o.name == name);
    static T Get<T>(string name) => Obj(name).GetComponent<T>();
    static string Text(string name) => Get<Text>(name).text;
    static Transform Ball => Obj("Baseball").transform;

    // The game scene after its first frame, with the stadium pref set as the menu would.
    static Pitch Game(int stadium = 0)
    {
        // The pref is written before the load, so it is already in place when the game scene
        // starts.
        PlayerPrefs.SetInt("stadium", stadium);
        SceneManager.LoadScene(1);
        Run("frames 1");
        return Get<Pitch>("GameManager");
    }

    // Throws the pitch and runs it until the ball has reached x, in the hit zone.
    static void PitchTo(float x)
    {
        // Together with the frame Game already ran, this reaches frame 81, just past the 80 frames
        // after which the launch test still sees the ball at the pitcher; the loop then steps one
        // frame at a time until the ball's x reaches the target.
        Run("frames 80");
        while (Ball.position.x < x) Run("frames 1");
        Run("enter HitZone");
    }

    static void Swing(float offset = 0)
    {
        // Projects the ball into plate-camera screen pixels; the offset moves only x, so
        // Swing(500) aims 500 pixels to the right of the ball.
        var point = Get<Camera>("PlateCamera").WorldToScreenPoint(Ball.position);
        Run($"mouse {point.x + offset} {point.y}", "button 0", "frames 1");
    }

    [Fact]
    public void MenuButtonsShowOnlyTheirCanvas()
    {
        SceneManager.LoadScene(0);
        // Names of the active canvases, joined in object order; the result is a single name only
        // when exactly one canvas is active.
        string shown() => string.Join(" ", Engine.objects.Where(o => o.GetComponent<Canvas>() != null && o.activeSelf).Select(o => o.name));
        Run("frames 1");
        Assert.Equal("LaunchCanvas", shown());
        Run("click credits");
        Assert.Equal("AboutCanvas", shown());
        Run("click launch");
        Assert.Equal("GameModeCanvas", shown());
        Run("click stadiumSelect");
        Assert.Equal("StadiumSelectCanvas", shown());
        Run("click gameSelect");
        Assert.Equal("GameModeCanvas", shown());
    }

    [Theory]
    [InlineData("oakStadium", 0, "OakStadium")]
    [InlineData("poloGrounds", 1, "PoloGrounds")]
    [InlineData("byteLife", 2, "Ringo")]
    public void ChosenStadiumIsTheOnlyOneShown(string button, int id, string stadium)
    {
        SceneManager.LoadScene(0);
        Run("click " + button, "click startGame", "frames 1");
        Assert.Equal(id, PlayerPrefs.GetInt("stadium"));
        // Comparing the joined names of active Stadium-tagged objects against one name also proves
        // that the other stadiums are inactive.
        Assert.Equal(stadium, string.Join(" ", Engine.objects.Where(o => o.tag == "Stadium" && o.activeSelf).Select(o => o.name)));
    }

    [Fact]
    public void StartGameAndMenuSwitchScenes()
    {
        SceneManager.LoadScene(0);
        Run("frames 1", "click startGame");
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Run("frames 1");
        // Ten Backstop outs end the derby, as the tenth-out test shows, and only then is the Menu
        // button clicked.
        for (int i = 0; i < 10; i++) Run("enter Backstop");
        Run("click Menu");
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Assert.NotNull(Get<MenuController>("MenuController"));
    }

    [Fact]
    public void PitchLeavesThePitcherAfterItsDelay()
    {
        var pitch = Game();
        Assert.True(pitch.pitchInQueue && pitch.plateCam.enabled && !pitch.followCam.enabled && Obj("PlateIndicator").activeSelf);
        // With the one frame from Game, this makes 80 frames, and the ball must still be at the
        // pitcher.
        Run("frames 79");
        Assert.Equal(pitch.pitcherPosition, Ball.position);
        // After 85 frames in all, the pitch has left: the queue flag is cleared and the ball moves
        // in +x.
        Run("frames 5");
        Assert.False(pitch.pitchInQueue);
        Assert.True(Ball.position.x > pitch.pitcherPosition.x && Get<Rigidbody>("Baseball").velocity.x > 0);
    }

    [Fact]
    public void BatAndContactIndicatorFollowTheMouse()
    {
        Game();
        Run("mouse 100 100", "frames 1");
        var low = Obj("HitZone").transform.position;
        Run("mouse 1800 900", "frames 1");
        var high = Obj("HitZone").transform.position;
        Assert.True(high.y > low.y && high.z > low.z);
        Assert.Equal(new Vector3(1800, 900, 0), Obj("ContactIndicator").transform.position);
        Run("key LeftControl", "frames 1");
        Assert.True(Obj("LowSensWarning").activeSelf);
        Run("mouse 100 100", "frames 1");
        var slowLow = Obj("HitZone").transform.position;
        Run("mouse 1800 900", "frames 1");
        // With a control key held, the same mouse sweep must move the hit zone less than 60% as
        // far in y.
        Assert.True(Obj("HitZone").transform.position.y - slowLow.y < (high.y - low.y) * 0.6f);
        Run("key RightControl", "frames 1");
        Assert.False(Obj("LowSensWarning").activeSelf);
    }

    [Fact]
    public void SwingOnTheBallSendsItToTheOutfield()
    {
        var pitch = Game();
        var ball = Get<Rigidbody>("Baseball");
        PitchTo(-0.25f);
        var pitched = ball.velocity;
        // Aiming 500 pixels off the ball is a miss, so the pitched velocity must stay as it was.
        Swing(500);
        Assert.Equal(pitched, ball.velocity);
        Swing();
        Assert.True(ball.velocity.x < 0 && ball.velocity.y > 0 && ball.useGravity);
        Run("frames 1");
        Assert.True(pitch.followCam.enabled && !pitch.plateCam.enabled && !Obj("PlateIndicator").activeSelf);
    }

    [Fact]
    public void EarlySwingIsClampedFairWhenFoulBallsAreOff()
    {
        Game().foulBalls = false;
        PitchTo(-0.9f);
        Swing();
        var velocity = Get<Rigidbody>("Baseball").velocity;
        Assert.True(velocity.x < 0);
        // An early swing at x = -0.9 must leave at exactly 44 degrees off the x axis: |z/x| = tan
        // 44° ≈ 0.966, checked to 3 decimal places.
        Assert.Equal(MathF.Tan(44 * MathF.PI / 180), MathF.Abs(velocity.z / velocity.x), 3);
    }

    [Fact]
    public void LandingShowsDistanceThenOutsAndHomerunsCount()
    {
        var pitch = Game();
        Run("frames 90");
        // The distance text is computed from where the ball lands, and this position must read as
        // 380.
        Ball.position = new Vector3(-10.122f, 0, 0);
        Run("land");
        Assert.True(Get<Text>("DistanceText").enabled && Get<Image>("DistanceMarker").enabled);
        Assert.Equal("380", Text("DistanceText"));
        // Through 100 frames after landing, no new pitch is queued; on frame 101 it is, the
        // distance is hidden and the out has been counted.
        Run("frames 100");
        Assert.False(pitch.pitchInQueue);
        Run("frames 1");
        Assert.True(pitch.pitchInQueue && !Get<Text>("DistanceText").enabled);
        Assert.Equal("Outs: 1", Text("OutsCounter"));

        Run("enter Backstop");
        Assert.Equal("Outs: 2", Text("OutsCounter"));

        // Landing before the Homerun trigger counts as an out, not a run; the next block reverses
        // the order and scores a run with no extra out.
        Run("frames 90", "land", "enter Homerun", "frames 101");
        Assert.Equal("Runs: 0", Text("RunsCounter"));
        Assert.Equal("Outs: 3", Text("OutsCounter"));

        Run("frames 90", "enter Homerun", "land", "frames 101");
        Assert.Equal("Runs: 1", Text("RunsCounter"));
        Assert.Equal("Outs: 3", Text("OutsCounter"));
    }

    [Fact]
    public void TenthOutEndsTheDerbyAndAgainStartsANewOne()
    {
        Game();
        Run("enter Homerun");
        for (int i = 0; i < 9; i++) Run("enter Backstop");
        Assert.False(Obj("GameOverCanvas").activeSelf);
        Run("enter Backstop");
        // On the tenth out, the game-over canvas replaces the derby canvas and the cursor is
        // shown.
        Assert.True(Obj("GameOverCanvas").activeSelf && !Obj("DerbyCanvas").activeSelf && Cursor.visible);
        Assert.Equal("Homeruns: 1", Text("HomerunOutput"));
        Run("click Again");
        Assert.True(Obj("DerbyCanvas").activeSelf && !Obj("GameOverCanvas").activeSelf);
        Assert.Equal("Runs: 0 Outs: 0", Text("RunsCounter") + " " + Text("OutsCounter"));
    }

    [Fact]
    public void RightClickOpensOptionsAndHoldsThePitch()
    {
        var pitch = Game();
        // While the options canvas is open, 100 frames pass and the pitch stays held at the
        // pitcher.
        Run("button 1", "frames 100");
        Assert.True(Obj("OptionsCanvas").activeSelf && Cursor.visible);
        Assert.Equal(pitch.pitcherPosition, Ball.position);
        // Once the canvas closes, 82 frames are enough for the held pitch to be thrown.
        Run("button 1", "frames 82");
        Assert.False(Obj("OptionsCanvas").activeSelf);
        Assert.NotEqual(pitch.pitcherPosition, Ball.position);
    }

    [Fact]
    public void EachToggleSwitchesItsEffect()
    {
        Game();
        foreach (var name in "bloomB antialiasingB vignetteB colorCorrectionB toneMappingB shadowsB".Split()) Run($"toggle {name} off");
        var off = Get<Volume>("Volume").profile.components.Where(c => !c.active).Select(c => c.GetType().Name);
        // Of the six toggles, four switch off volume components; antialiasing is checked through
        // MSAA support and shadows on the light.
        Assert.Equal("Bloom ColorAdjustments Vignette Tonemapping", string.Join(" ", off));
        Assert.False(Get<Toggles>("Volume").r.supportedRenderingFeatures.msaa);
        Assert.Equal(LightShadows.None, Get<Light>("Light").shadows);
        Run("toggle shadowsB on");
        Assert.Equal(LightShadows.Hard, Get<Light>("Light").shadows);
    }

    [Fact]
    public void RoofButtonClosesAndOpensTheRingo()
    {
        Game(2);
        var parts = Engine.objects.Select(o => o.GetComponent<StadiumControl>()).Where(c => c != null).ToList();
        // 200 frames give every roof part time to reach its target; a second click sends each part
        // back to its open position.
        Run("click closeStadium", "frames 200");
        Assert.All(parts, p => Assert.Equal(p.closedPos, p.transform.localPosition));
        Run("click closeStadium", "frames 200");
        Assert.All(parts, p => Assert.Equal(p.openPos, p.transform.localPosition));
    }

    [Fact]
    public void MenuCamerasPanToTheNextShotAndSwivel()
    {
        SceneManager.LoadScene(0);
        var pan = Get<CameraPanOakGrove>("PanCamera");
        Run("frames 1");
        // One frame starts the pan at rot1, and 200 more bring it to rot2.
        Assert.Equal(pan.rot1, pan.transform.eulerAngles);
        Run("frames 200");
        Assert.Equal(pan.rot2, pan.transform.eulerAngles);
        Assert.NotEqual(-90, Obj("SwivelCamera").transform.eulerAngles.y);
    }

    [Fact]
    public void TestModeLaunchesTheClonesButNotTheBall()
    {
        Scenes.testMode = true;
        // The finally block clears the static flag even if the load throws, so later tests load
        // the normal game scene.
        try { SceneManager.LoadScene(1); }
        finally { Scenes.testMode = false; }
        Run("frames 1");
        var clones = Engine.objects.Where(o => o.name == "Baseball(Clone)").Select(o => o.GetComponent<Rigidbody>()).ToList();
        // Test mode should launch 100 clones under gravity and leave the original ball at rest.
        Assert.Equal(100, clones.Count);
        Assert.All(clones, c => Assert.True(c.useGravity && c.velocity != Vector3.zero));
        Assert.Equal(Vector3.zero, Get<Rigidbody>("Baseball").velocity);
    }
}
