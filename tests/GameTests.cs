/*
 * Runs the game end to end: Play feeds typed lines to Program.Play and returns everything it
 * printed, while the other tests load a layout through Host, place or adjust objects, and advance
 * frames with StandIn before checking positions, settings, logs and removed objects. All of them
 * share the static state that StandIn.Reset clears, which is why each test starts with a reset and
 * why parallel runs are turned off for the assembly.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class GameTests
{
    /// <summary>
    /// xUnit makes a new instance for every test, so this reset runs before each test in the class.
    /// </summary>
    public GameTests() => StandIn.Reset();

    /// <summary>
    /// Runs a whole session on an in-memory reader and writer. Each input line is a key name or
    /// "wait", followed by a number, as the strings below show. The report comes back as one
    /// string.
    /// </summary>
    static string Play(string scene, string input)
    {
        var output = new StringWriter();
        Program.Play(scene, new StringReader(input), output);
        return output.ToString();
    }

    [Fact]
    public void StartBuildsEitherSceneAndPlaysTypedKeys()
    {
        // Matching only "Player at (41." checks the x position to the unit without fixing its
        // fraction.
        var main = Play("Scene", "RightArrow 30\n");
        Assert.Contains("Player at (41.", main);
        // The interface texts start at their defaults: empty counters, health 5, cheating off and
        // no alt weapon on Z.
        foreach (var text in new[] { "Rupees: 0", "Keys: 0", "Bombs: 0", "Health: 5", "Not Cheating", "Alt: None(Z)" })
            Assert.Contains(text, main);

        // The custom layout has its own player near x 3 and a health text of 10, so the same input
        // shows that the second scene was built.
        var custom = Play("Custom", "RightArrow 30\n");
        Assert.Contains("CustomPlayer at (4.", custom);
        Assert.Contains("HealthText: 10", custom);
    }

    [Fact]
    public void KeyFourSwitchesBetweenTheTwoScenes()
    {
        // Alpha4 loads the other scene. After the wait, the new scene's player is reported at its
        // start, and the old scene's player can no longer be found.
        Assert.Contains("CustomPlayer at (3.00, 2.00, 0.00)", Play("Scene", "Alpha4\nwait 2\n"));
        Assert.Null(GameObject.Find("Player"));
        Assert.Contains("Player at (39.50, 2.00, 0.00)", Play("Custom", "Alpha4\nwait 2\n"));
        Assert.Null(GameObject.Find("CustomPlayer"));

        // The same switch is wired by hand, without Program.Play: reset, register Scenes.Build for
        // scene loads, then one tap of Alpha4 on a LoadSceneCustom makes Custom the active scene.
        StandIn.Reset();
        UnityEngine.SceneManagement.SceneManager.sceneLoaded += Scenes.Build;
        new GameObject("Loader").AddComponent<LoadSceneCustom>();
        Host.Tap(KeyCode.Alpha4);
        Assert.Equal("Custom", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        Assert.NotNull(GameObject.Find("CustomPlayer"));
    }

    /// <summary>
    /// Reads the target frame rate in its own Start, so the test shows the settings are applied
    /// before any script starts.
    /// </summary>
    class FrameRateAtStart : MonoBehaviour
    {
        public int seen;
        void Start() => seen = Application.targetFrameRate;
    }

    [Fact]
    public void SettingsAreInPlaceBeforeAnyStart()
    {
        Host.Load("Scene");
        // Added after the load but before the first frame, so its Start runs in that first frame
        // along with the layout's scripts.
        var recorder = Host.Find("Player").AddComponent<FrameRateAtStart>();
        StandIn.Frame();
        Assert.Equal(60, recorder.seen);
        Assert.Equal(0, QualitySettings.vSyncCount);
        Assert.Equal((1024, 960, false), (Screen.width, Screen.height, Screen.fullScreen));
    }

    [Fact]
    public void TheFunBallAcceleratesWithTheAxesKeepsZAndCallsItsCallbacksInOrder()
    {
        Host.Load("Scene");
        // The ball starts with a z velocity of 3, so the later check shows that the controller
        // holds z at zero.
        var ball = new GameObject("FunBall");
        ball.transform.position = new Vector3(0, -80, 0);
        var body = ball.AddComponent<Rigidbody>();
        body.velocity = new Vector3(0, 0, 3);
        ball.AddComponent<BoxCollider>();
        var controller = ball.AddComponent<EECS494FunBallController>();
        var calls = new System.Collections.Generic.List<string>();
        controller.collision_callbacks.Add(c => calls.Add("first " + c.gameObject.name));
        controller.collision_callbacks.Add(c => calls.Add("second " + c.gameObject.name));
        // The wall is 2 units to the right. One second of acceleration does not reach it, but a
        // second one does.
        var wall = new GameObject("FunWall");
        wall.transform.position = new Vector3(2, -80, 0);
        wall.AddComponent<BoxCollider>();

        Host.Hold(KeyCode.RightArrow, 1);
        // After one second of holding, the x velocity equals acceleration to one decimal place, so
        // the speed grows from zero at that rate.
        Assert.Equal(controller.acceleration, body.velocity.x, 1);
        Assert.Equal(0, ball.transform.position.z);
        Assert.Empty(calls);
        Host.Hold(KeyCode.RightArrow, 1);
        // Callbacks run in the order they were added, and each receives the wall's collision.
        Assert.Equal(new[] { "first FunWall", "second FunWall" }, calls);
    }

    [Fact]
    public void AScriptsErrorIsLoggedAndTheGameGoesOn()
    {
        Host.Load("Custom");
        var player = Host.Find("CustomPlayer");
        // With health 1 and the stalfos held next to the player, one touch reaches
        // CustomPlayerDestroyer.
        player.GetComponent<HealthManager>().health = 1;
        var stalfos = Host.Find("CustomStalfos");
        stalfos.GetComponent<StalfosMovement>().moving = false;
        stalfos.transform.position = new Vector3(5, 2, 0);
        var errors = new StringWriter();
        // Console.Error is redirected to capture the logged exception. It is restored in finally,
        // so later tests write to the real stream even if an assertion throws.
        var standardError = System.Console.Error;
        System.Console.SetError(errors);
        try
        {
            Host.Hold(KeyCode.RightArrow, 0.5f);
            StandIn.Run(1);
            // The hit knocks the player left of x 2, and the later UpArrow still lifts it above y
            // 3, so frames keep updating after the error.
            Assert.True(player.transform.position.x < 2);
            Host.Hold(KeyCode.UpArrow, 0.5f);
        }
        finally
        {
            System.Console.SetError(standardError);
        }
        Assert.Contains("NullReferenceException", errors.ToString());
        Assert.Contains("CustomPlayerDestroyer", errors.ToString());
        Assert.True(player.transform.position.y > 3);
    }

    [Fact]
    public void EffectsPlayTheirStateAndAreRemovedAfterIt()
    {
        Host.Load("Scene");
        StandIn.Frame();
        // Copies of the layout's Explosion and DeathAnim are made so that each one can be started
        // directly.
        var explosion = Object.Instantiate(GameObject.Find("Explosion"), Vector3.zero, Quaternion.identity);
        explosion.GetComponent<ExplosionController>().Explode();
        var death = Object.Instantiate(GameObject.Find("DeathAnim"), Vector3.zero, Quaternion.identity);
        death.GetComponent<DeathAnimator>().Die();
        var fragment = new GameObject("Fragment").AddComponent<FragmentDestroyer>();
        var other = new GameObject("Other").AddComponent<DefaultDestroyer>();
        fragment.DestroyFragment();
        other.StartCoroutine(other.Destroy());
        // Nothing is destroyed in the frame in which the calls are made.
        Assert.True(fragment && other);
        StandIn.Frame();
        // One frame later, both destroyers have removed their objects.
        Assert.False(fragment.gameObject || other.gameObject);
        // The explosion and the death animation each last more than 0.45 seconds and less than
        // 0.55 seconds.
        StandIn.Run(0.45f);
        Assert.True(explosion && death);
        StandIn.Run(0.1f);
        Assert.False(explosion || death);
    }
}
