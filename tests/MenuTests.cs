/*
 * Drives the menu scene and the end of a level through typed commands, reading the active scene,
 * Time.timeScale, the player's action map, saved PlayerPrefs and whether the example has quit.
 * Levels are finished by holding the stick toward the goal, then the Retry, Next or Quit buttons
 * are clicked. One test calls FinNiveau's methods directly. The others cover the level selector,
 * reloading the first scene, the presence button and commands the host cannot read.
 */
using DiscordPresence;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>The menu scene's jobs and the end of a level.</summary>
public class MenuTests : GameTest
{
    static string Scene => SceneManager.GetActiveScene().name;
    /// <summary>
    /// The tests rely on this input carrying the player onto the goal in Level 1 and in Level 2
    /// alike.
    /// </summary>
    static void ReachGoal() => Do("press leftStick -1 1", "wait 2.5");

    [Fact]
    public void EndOfLevelFreezesShowsItsTimeAndGoesOn()
    {
        Do("click Play");
        Assert.Equal(1, Time.timeScale);
        ReachGoal();
        Assert.Equal(0, Time.timeScale);
        Assert.Equal("UI", GameObject.Find("Player").GetComponent<PlayerInput>().currentActionMap.name);
        // The label shows the level's elapsed time with two digits on each side of the point, so
        // 7.3 seconds reads 07.30.
        Assert.Equal(string.Format("{0:00.00}", Time.timeSinceLevelLoad), Get<Text>("LevelTime").text);
        Assert.NotEqual("00.00", Get<Text>("LevelTime").text);

        Transform player = GameObject.Find("Player").transform;
        Do("click Retry");
        Assert.Equal("Level 1", Scene);
        // Retry reloads the level, so the player is a new object.
        Assert.NotSame(player, GameObject.Find("Player").transform);
        Assert.Equal(1, Time.timeScale);
        ReachGoal();
        Do("click Next");
        Assert.Equal("Level 2", Scene);
        Assert.Equal(2, PlayerPrefs.GetInt("lvlReached"));
        ReachGoal();
        Do("click Next");
        Assert.Equal("Menu", Scene);
        // Finishing Level 2 leads back to Menu and leaves the level reached at 2, the value set on
        // finishing Level 1.
        Assert.Equal(2, PlayerPrefs.GetInt("lvlReached"));
        Do("click Play");
        ReachGoal();
        Do("click Quit");
        Assert.True(EngineLoop.HasQuit);
    }

    [Fact]
    public void FinNiveauGoesOnWithoutFreezing()
    {
        FinNiveau play = Get<FinNiveau>("Play");
        // Called on the menu's own Play object, Retry reloads Menu after a short wait, so Play is
        // a new component.
        play.Retry();
        Do("wait 0.02");
        Assert.Equal("Menu", Scene);
        Assert.NotSame(play, Get<FinNiveau>("Play"));
        Do("click Play");
        Assert.Equal("Level 1", Scene);
        Assert.Equal(1, Time.timeScale);
        // Restarts the example so that Quit can be called from the menu.
        Program.Start();
        Get<FinNiveau>("Play").Quit();
        Assert.True(EngineLoop.HasQuit);
    }

    [Fact]
    public void LevelSelectorOpensUpToTheLevelReached()
    {
        Assert.True(Shown("Level 1 Entry"));
        // Before any level is finished, only the first entry is shown.
        Assert.False(Shown("Level 2 Entry"));
        Do("click Level 1 Entry");
        ReachGoal();
        Do("click Next");
        ReachGoal();
        Do("click Next");
        Assert.True(Shown("Level 2 Entry"));
        Do("click Level 2 Entry");
        Assert.Equal("Level 2", Scene);
    }

    [Fact]
    public void LevelResetLoadsTheFirstSceneAgainWithOneMenuCopy()
    {
        GameObject menu = GameObject.Find("MenuUI(Clone)");
        Assert.Equal("Platformer", menu.transform.GetChild(0).GetComponent<Text>().text);
        // The menu is present only as a clone, and no object named plain MenuUI exists.
        Assert.False(Shown("MenuUI"));
        Do("click LevelReset");
        Assert.Equal("Menu", Scene);
        Assert.NotSame(menu, GameObject.Find("MenuUI(Clone)"));
        // The new clone still holds a single child, so the reload does not leave a second menu.
        Assert.Equal(1, GameObject.Find("MenuUI(Clone)").transform.childCount);
    }

    [Fact]
    public void PresenceButtonUpdatesTheRichPresence()
    {
        Do("click Update Presence");
        Assert.Equal("Rich presence mis à jour", PresenceManager.Client.CurrentPresence.Details);
    }

    [Fact]
    public void AnUnreadableCommandIsAnsweredAndChangesNothing()
    {
        int frame = Time.frameCount;
        Assert.StartsWith("cannot read", Do("jump"));
        Assert.StartsWith("cannot read", Do("press"));
        Assert.StartsWith("cannot read", Do("wait soon"));
        Assert.StartsWith("no object named", Do("click Nothing"));
        // The frame count is unchanged, so none of the rejected commands advanced the game.
        Assert.Equal(frame, Time.frameCount);
        Assert.Equal("Menu", Scene);
    }
}
