/*
 * Drives the game only through Game.LayOut and Game.Run, as typed lines would, then reads the
 * results from the engine's static objects and scene name. Because all state is static, every test
 * starts with LayOut, which reloads MainMenu and clears the previous objects and coroutines; xUnit
 * runs the tests of one class one after another, so they don't overlap.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using Xunit;

// Each test lays out the scenes as the start does and feeds it lines of input.
public class GameTests
{
    /// <summary>
    /// Fails the test if any line is unreadable, and returns the Play scene's player.
    /// </summary>
    static GameObject Play(bool computer = false, params string[] lines)
    {
        Game.LayOut(computer);
        Assert.True(Game.Run("click goto_play"));
        foreach (var line in lines)
            Assert.True(Game.Run(line));
        return GameObject.Find("Player");
    }

    /// <summary>
    /// Tolerance of 0.01 absorbs float rounding from the per-frame steps.
    /// </summary>
    static void Near(float expected, float actual) => Assert.Equal(expected, actual, 0.01f);

    [Fact]
    public void WalkingGoesSixASecondAlongThePlayersAxesAndShiftAddsEight()
    {
        // Each 60-frame line is one simulated second at the stub's fixed 1/60 s step.
        var player = Play(true, "1 MouseX=45", "60 W", "60 A LeftShift");
        Near(6, player.transform.position.x);
        Near(14, player.transform.position.z);
    }

    [Fact]
    public void ComputerModeTurnsByTheMouseAxesAndKeypad()
    {
        var player = Play(true, "1 MouseX=5");
        Near(10, player.transform.eulerAngles.y);
        Game.Run("1 MouseY=-50");
        Near(90, player.transform.eulerAngles.x);
        Game.Run("2 Keypad9");
        Near(0.102f, player.GetComponent<PlayerMove>().KeyPad_Speed);
    }

    [Fact]
    public void DragModeTurnsOnlyWithTheLeftButtonHeld()
    {
        // Mouse moves here have no Mouse0 held, so the angle must stay 0.
        var player = Play(false, "5 MouseX=5 @100,100", "5 @120,100");
        Near(0, player.transform.eulerAngles.y);
        Game.Run("1 Mouse0 @100,100");
        Game.Run("3 Mouse0 @120,100");
        Near(40, player.transform.eulerAngles.y);
        Game.Run("1 @140,100");
        Game.Run("1 Mouse0");
        Near(40, player.transform.eulerAngles.y);
    }

    [Fact]
    public void PapersCountDownAndTheLastLoadsEnding()
    {
        Play(false, "30 W", "1");
        Assert.Equal(12, Engine.objects.Count(o => o.name == "Paper"));
        Assert.Equal("left paper:12", GameObject.Find("Label").GetComponent<UnityEngine.UI.Text>().text);
        Game.Run("120 W LeftShift");
        Assert.Equal("Ending", SceneManager.loaded);
        Assert.Equal(13, Paper.cnt);
    }

    [Fact]
    public void APaperSpinsTenDegreesASecond()
    {
        Play(false, "60");
        Near(10, GameObject.Find("Paper").transform.eulerAngles.y);
    }

    [Fact]
    public void TheEnemyFollowsSpeedsUpAndCatchesThePlayerWhilePapersRemain()
    {
        Play(false, "301 D");
        var enemy = GameObject.Find("Enemy");
        Assert.Equal(4.5f, enemy.GetComponent<NavMeshAgent>().speed);
        Assert.True(enemy.transform.position.x > 10);
        // A second Play reloads the scene; the counter is then zeroed by hand before 300 frames
        // run.
        Play(false, "1");
        Paper.cnt = 0;
        Game.Run("300");
        Assert.Equal("Play", SceneManager.loaded);
        Play(false, "300");
        Assert.Equal("GameOver", SceneManager.loaded);
    }

    [Fact]
    public void MenuButtonsLoadTheirScenesAndQuitEnds()
    {
        // Laid out again because after goto_play no Buttons object exists, so a quit click would
        // be rejected.
        Game.LayOut(false);
        foreach (var (button, scene) in new[] { ("goto_credits", "Credits"), ("menu", "MainMenu"), ("goto_play", "Play") })
        {
            Game.Run("click " + button);
            Assert.Equal(scene, SceneManager.loaded);
        }
        Game.LayOut(false);
        Game.Run("click quit");
        Assert.True(Application.quitting);
    }
}
