/*
 * Exercises the player in Level 1 through typed commands: each test clicks Play, then presses
 * keys, stick and mouse deltas, waits given seconds and reads positions, rotations, velocities,
 * sounds and UI text. Most movement state is read from the player's ChanginRigidBody, whose fields
 * some tests also set directly. Other tests cover pausing, quick save and load, gathering and
 * throwing the ball, the falling platform, out-of-bounds resets, timed messages, the secure box,
 * mouse targeting, a platform chooser and key remapping. Where a test calls Program.Start again,
 * the example restarts on the same data folder, which is how kept settings are checked.
 */
using System;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UI;
using Xunit;

/// <summary>The player's jobs in Level 1: moving, looking, turning onto walls and zones.</summary>
public class PlayerTests : GameTest
{
    /// <summary>
    /// Every test here starts in Level 1, entered through the menu's Play button.
    /// </summary>
    public PlayerTests() => Do("click Play");

    static ChanginRigidBody Body => Player.GetComponent<ChanginRigidBody>();
    /// <summary>
    /// Folds the camera's local x angle, given from 0 to 360, into its distance from level: 10 and
    /// 350 both give 10, and 271 gives 89.
    /// </summary>
    static float Pitch => Mathf.Abs(Mathf.Abs(Body.cam.transform.localEulerAngles.x - 180) - 180);
    static AudioClip LastSound => Player.GetComponent<AudioSource>().lastPlayed;

    [Fact]
    public void WalkAlongTheFrontAtCappedSpeedAndLook()
    {
        Do("press leftStick 0 1", "wait 2");
        Assert.True(Player.position.z > 3 && Math.Abs(Player.position.x) < 0.01f);
        // After 2 seconds of walking the speed lies between 3 and walkSpeed, so it has not grown
        // past the cap.
        Assert.InRange(Player.GetComponent<Rigidbody>().velocity.magnitude, 3f, Body.walkSpeed);
        Do("release leftStick", "press delta 10 0", "wait 0.18", "release delta");
        // A delta of 10 on x held for 0.18 seconds turns the body by 10 degrees about its up axis.
        Near(new Vector3(0, 10, 0), Player.eulerAngles, 0.01f);
        Do("press delta 0 100", "wait 0.4");
        // Held for 0.4 seconds, a large upward delta leaves the camera at 271, 89 degrees from
        // level, instead of going on round.
        Assert.Equal(271f, Body.cam.transform.localEulerAngles.x, 2);
    }

    [Fact]
    public void JumpLeavesAlongUpWithItsSoundsAndAHeldJumpGoesHigher()
    {
        Do("press space", "release space", "wait 0.4");
        float tapped = Player.position.y;
        // From its start at height 1, a tapped jump is above 2 and off the ground 0.4 seconds
        // later.
        Assert.True(tapped > 2 && !Body.isGrounded);
        Assert.Equal("jump", LastSound.name);
        Land();
        Assert.Equal("land", LastSound.name);

        Do("wait 1", "press space", "wait 0.4");
        // Holding space carries the body at least 0.2 higher than the tap did.
        Assert.True(Player.position.y > tapped + 0.2f);
        Do("release space");
        Land();

        // A press in the air is kept and fires on the landing step, after the landing sound.
        Do("wait 1", "press space", "release space", "wait 0.4", "press space", "release space");
        Land();
        // The jump sound plays after the landing sound, so the press made in the air fired once
        // the body was down.
        Assert.Equal("jump", LastSound.name);
    }

    static void Land()
    {
        // Steps 0.02 seconds at a time until grounded, giving up after 200 steps, which is 4
        // seconds.
        for (int i = 0; i < 200 && !Body.isGrounded; i++) Do("wait 0.02");
    }

    [Fact]
    public void WalkingIntoTheWallTurnsOntoItButJumpingIntoItDoesNot()
    {
        // Met in the air, the wall turns nothing: the body lands at its foot.
        Do("press leftStick 0 1", "wait 2.5", "press space", "release space", "wait 1.5");
        // The wall's foot lies at z 9.5, and world up is still the body's up.
        Assert.Equal(9.5f, Player.position.z, 2);
        Assert.Equal(Vector3.up, Player.up);

        // Backs away, pitches the camera with a delta of 50 and walks in again, this time on the
        // ground.
        Do("press leftStick 0 -1", "wait 0.5", "press delta 0 50", "release delta", "press leftStick 0 1");
        Assert.True(Pitch > 4);
        // Waits in 0.02 second steps until up leaves world up, for at most 300 steps, which is 6
        // seconds.
        for (int i = 0; i < 300 && Player.up == Vector3.up; i++) Do("wait 0.02");
        Do("release leftStick", "wait 0.2");
        // Part-way through, up's y lies between 0.1 and 0.9, so the turn is gradual.
        Assert.InRange(Player.up.y, 0.1f, 0.9f);
        Do("wait 0.4");
        // Once turned, up points along -z, out of the wall's face, and the pitch is back to level.
        Near(new Vector3(0, 0, -1), Player.up, 0.001f);
        Assert.True(Pitch < 0.01f);

        // Up the wall and back down: the floor turns it back.
        Do("press leftStick 0 1", "wait 1", "press leftStick 0 -1", "wait 3", "release leftStick", "wait 0.6");
        Near(Vector3.up, Player.up, 0.001f);
    }

    [Fact]
    public void GravityZonesTurnThePlayerBothWaysAndAConstantForce()
    {
        Do("wait 1");
        // A zone has set the Crate's constant force to 9.81 along +z.
        Near(new Vector3(0, 0, 9.81f), GameObject.Find("Crate").GetComponent<ConstantForce>().force);
        Do("press leftStick 0 -1");
        // Walking back along -z reaches a zone that turns up toward -z.
        for (int i = 0; i < 300 && Player.up == Vector3.up; i++) Do("wait 0.02");
        Do("release leftStick", "wait 0.6");
        Near(new Vector3(0, 0, -1), Player.up, 0.001f);

        // Flown to the wall, up it into the zone there, which turns it back: it falls to the floor.
        Do("wait 3", "press leftStick 0 1", "wait 3", "release leftStick", "wait 1.5");
        Near(Vector3.up, Player.up, 0.001f);
        // It ends standing at the wall's foot, z 9.5, as in the wall test.
        Near(new Vector3(0, 1, 9.5f), Player.position);

        // A zone's turn that finds the wanted rotation reached (the inspector's default, upright) ends at once:
        // the ground check goes on, and a jump leaves the ground.
        Body.m_WantedRotation = Vector3.zero;
        // Walks past z -5, into the zone again, with the wanted rotation already at its default.
        Do("press leftStick 0 -1");
        for (int i = 0; i < 300 && Player.position.z > -5; i++) Do("wait 0.02");
        Do("release leftStick", "press space", "release space", "wait 0.4");
        // The jump still leaves the ground, so the ground check went on.
        Assert.False(Body.isGrounded);
    }

    [Fact]
    public void InvertedLookIsKeptShownAndReadBack()
    {
        // Inverts both look axes, then opens Controls from the pause menu to read them back.
        Do("press x", "press y", "press escape", "click Controls");
        Assert.Equal(-1, Body.sensX);
        // Each inverted axis has a sensitivity of -1, and its toggle in Controls is on.
        Assert.True(Get<Toggle>("InvertX").isOn && Get<Toggle>("InvertY").isOn);
        // The first escape steps back from Controls to the pause menu and the second resumes play;
        // x and y pressed again restore a sensitivity of 1.
        Do("press escape", "press escape", "press x", "press y", "press escape", "click Controls");
        Assert.Equal(1, Body.sensY);
        Assert.False(Get<Toggle>("InvertX").isOn || Get<Toggle>("InvertY").isOn);
        // Inverts both axes again, so that -1 is what the restart must find.
        Do("press escape", "press escape", "press x", "press y");

        // Restarts on the same data folder, so only saved settings carry over.
        Program.Start();
        Do("click Play", "wait 0.1");
        Assert.Equal(-1, Body.sensX);
        Assert.Equal(-1, Body.sensY);
        Do("press delta 10 0", "release delta");
        // With x inverted, the same positive delta now turns the body the other way, to 359.
        Near(new Vector3(0, 359, 0), Player.eulerAngles, 0.01f);
    }

    [Fact]
    public void LookFrontBringsThePitchBack()
    {
        Do("press delta 0 100", "wait 0.1", "release delta");
        Assert.True(Pitch > 40);
        Do("press f", "wait 0.1");
        // Pressing f starts a gradual return: 0.1 seconds later the pitch is between 5 and 40, and
        // 0.3 seconds more bring it to level.
        Assert.InRange(Pitch, 5, 40);
        Do("wait 0.3");
        Assert.True(Pitch < 0.01f);
        Do("press delta 0 100", "wait 0.1", "release delta");
        // Looking works again afterwards, so the return does not hold the camera.
        Assert.True(Pitch > 40);
    }

    [Fact]
    public void PauseFreezesAndCancelStepsBack()
    {
        Do("press escape");
        Assert.Equal(0, Time.timeScale);
        Assert.Equal("UI", Player.GetComponent<PlayerInput>().currentActionMap.name);
        Do("press leftStick 0 1", "wait 1");
        // While paused, holding the stick for a second leaves the player at (0, 1, 0).
        Near(new Vector3(0, 1, 0), Player.position);

        Do("click Controls", "press escape");
        // Escape from Controls steps back to the pause menu only, and time stays frozen.
        Assert.True(Shown("PauseMenu") && !Shown("ControlsMenu"));
        Assert.Equal(0, Time.timeScale);
        Do("press escape");
        Assert.False(Shown("PauseMenu"));
        Assert.Equal(1, Time.timeScale);
        // A second escape unpauses, giving back both time and the Player action map.
        Assert.Equal("Player", Player.GetComponent<PlayerInput>().currentActionMap.name);
    }

    [Fact]
    public void QuickLoadPutsThePlayerBackInTheReloadedScene()
    {
        Transform before = Player;
        Do("press f9", "wait 0.1");
        // Quick load before anything was saved keeps the same player, so the scene was not
        // reloaded.
        Assert.Same(before, Player);

        Do("press leftStick 1 0", "wait 0.5", "release leftStick", "press delta 10 0", "wait 0.18", "release delta", "wait 0.5");
        Vector3 saved = Player.position;
        // f5 saves here, then the player walks off before f9 loads.
        Do("press f5", "press leftStick 0 1", "wait 1", "release leftStick", "press f9", "wait 0.1");
        Assert.NotSame(before, Player);
        Assert.False(MenuPause.isLoading);
        // The reloaded scene has a new player, set at the saved position and turn, and the loading
        // flag is cleared again.
        Near(saved, Player.position, 0.01f);
        Near(new Vector3(0, 10, 0), Player.eulerAngles, 0.01f);
    }

    [Fact]
    public void GatherThrowAndRetry()
    {
        GameObject ball = GameObject.Find("Ball");
        // A click with empty hands leaves the ball where it lies at (-3, 0.25, 0).
        Do("press leftButton", "release leftButton");
        Assert.True(ball.activeSelf);
        Near(new Vector3(-3, 0.25f, 0), ball.transform.position);

        Do("press leftStick -1 0", "wait 1.5", "release leftStick");
        // Walking left onto the ball gathers it, which hides it.
        Assert.False(ball.activeSelf);
        Do("press leftButton");
        Transform cam = Body.cam.transform;
        Assert.True(ball.activeSelf);
        // While held, the ball stays 1.5 units ahead of the camera.
        Vector3 held = cam.position + cam.forward * 1.5f;
        Do("wait 0.5");
        Near(held, ball.transform.position);
        Do("release leftButton");
        // On release it gets ten times the camera's forward as velocity, so 0.1 seconds later it
        // is about one unit further ahead (10 × 0.1).
        Near(cam.forward * 10, ball.GetComponent<Rigidbody>().velocity, 0.5f);
        Do("wait 0.1");
        Near(held + cam.forward, ball.transform.position, 0.4f);

        // Thrown, it is no longer in hand.
        Do("wait 0.2", "press leftButton", "release leftButton");
        // A later click does not catch it back: the ball is still falling.
        Assert.True(ball.GetComponent<Rigidbody>().velocity.y < -1);

        // Retry puts the ball back and empties the hands, also of a ball gathered again.
        Do("press r");
        Near(new Vector3(-3, 0.25f, 0), ball.transform.position);
        Near(new Vector3(0, 1, 0), Player.position);
        Assert.False(Shown("MessagePanel"));
        // Gathers the ball again, retries, then clicks: the ball stays at its start, so nothing
        // was left in hand to throw.
        Do("press leftStick -1 0", "wait 1.5", "release leftStick", "press r", "press leftButton", "release leftButton");
        Near(new Vector3(-3, 0.25f, 0), ball.transform.position);
    }

    [Fact]
    public void PlatformFallsUnderThePlayerAndRetryPutsItBack()
    {
        Transform platform = GameObject.Find("FallingPlatform").transform;
        Do("press leftStick 1 0", "wait 5.5", "release leftStick", "wait 1.5");
        // Walking right for 5.5 seconds reaches the platform, which is below -0.6 another 1.5
        // seconds later.
        Assert.True(platform.position.y < -0.6f);
        Do("press r", "wait 1");
        // Retry puts it back at (22, -0.5, 0).
        Near(new Vector3(22, -0.5f, 0), platform.position, 0.001f);

        // A Retry before the fall has begun stops it too.
        Do("press leftStick 1 0");
        // Walks in 0.02 second steps, at most 500 of them, only as far as x 20.5.
        for (int i = 0; i < 500 && Player.position.x < 20.5f; i++) Do("wait 0.02");
        Do("release leftStick", "press r", "wait 1");
        Near(new Vector3(22, -0.5f, 0), platform.position, 0.001f);
    }

    [Fact]
    public void OutOfBoundsResetsCountsAndTellsToRetry()
    {
        // With the ball in hand, off the right end, turning in the air.
        Do("press leftStick -1 0", "wait 1.5", "press leftStick 1 0", "wait 8", "release leftStick", "press delta 10 0", "wait 0.18", "release delta");
        // Below height 0 and turned about its up axis, the body is out of bounds.
        Assert.True(Player.position.y < 0 && Player.eulerAngles.y > 5);
        // Waits up to 300 steps of 0.02 seconds for the reset.
        for (int i = 0; i < 300 && Player.position.y < 0; i++) Do("wait 0.02");
        Near(new Vector3(0, 1, 0), Player.position);
        Near(Vector3.zero, Player.GetComponent<Rigidbody>().velocity);
        // The reset puts the body at (0, 1, 0), stopped and with no rotation, and the platform
        // back in place.
        Near(Vector3.zero, Player.eulerAngles);
        Near(new Vector3(22, -0.5f, 0), GameObject.Find("FallingPlatform").transform.position, 0.001f);
        // The label gives a nonzero attempt count, one death this round and a time starting with a
        // nonzero digit.
        Assert.Matches("Suicide Attempt : [1-9].*\nThis round : 1\nTime : [1-9]", Get<Text>("DieCountLabel").text);
        Assert.Equal("press Retry(R) to restart", Get<Text>("MessageText").text);
        Do("press leftButton", "release leftButton");
        // The ball held before the fall is back at its start, and the click does not throw it.
        Near(new Vector3(-3, 0.25f, 0), GameObject.Find("Ball").transform.position);
    }

    [Fact]
    public void AMessageHidesAfterItsOwnDisplayTime()
    {
        Send_Game_Message messages = Player.GetComponent<Send_Game_Message>();
        messages.Message("first");
        Do("wait 2");
        messages.Message("second");
        Do("wait 2");
        // Shown 2 seconds after the first, the second message is still up another 2 seconds later,
        // so the first message's timer did not hide it.
        Assert.Equal("second", Get<Text>("MessageText").text);
        Do("wait 1.1");
        // 1.1 seconds more hide the panel.
        Assert.False(Shown("MessagePanel"));
    }

    [Fact]
    public void SecureBoxBringsAFallingBodyBackStoppedAndStanding()
    {
        Do("press leftStick -1 0", "wait 6", "release leftStick", "wait 1.5");
        Near(new Vector3(0, 1, -2), Player.position);
        Near(Vector3.zero, Player.GetComponent<Rigidbody>().velocity);
        Near(new Vector3(0, 90, 0), Player.eulerAngles);
        // Walking left off the edge, the body is brought back stopped at (0, 1, -2), turned to 90,
        // and no death is counted this round.
        Assert.Contains("This round : 0", Get<Text>("DieCountLabel").text);

        // With its teleport turned off, the border lets the body fall through it.
        Get<Teleport>("Border").m_IsTeleporting = false;
        Do("press r", "press leftStick -1 0", "wait 6", "release leftStick", "wait 2");
        // The body then falls below -4.5.
        Assert.True(Player.position.y < -4.5f);
    }

    [Fact]
    public void MouseClickPlacesTheTargetAboveTheHitPoint()
    {
        Do("mouse 400 0");
        // z is 1.6 / tan 30°, about 2.77, the distance over which a line sloping 30 degrees drops
        // 1.6; the target sits 1.5 above that point.
        float z = 1.6f / Mathf.Abs((float)Math.Tan(30 * Math.PI / 180));
        Near(new Vector3(0, 1.5f, z), GameObject.Find("Target").transform.position);
        // Nothing moves it but a click that hits: the sky, or the camera moving, leave it there.
        Do("press delta 0 100", "wait 0.1", "release delta", "mouse 400 599", "press leftStick 0 1", "wait 0.5");
        // Neither the raised camera's click nor walking moves the target.
        Near(new Vector3(0, 1.5f, z), GameObject.Find("Target").transform.position);
        // The receiver still points at the same Target transform.
        Assert.Same(GameObject.Find("Target").transform, Get<TargetReceiver>("TargetReceiver").target);
    }

    [Fact]
    public void PlatformChooserCyclesItsOptions()
    {
        Transform chooser = GameObject.Find("Chooser").transform;
        Do("click Next Option");
        // The first click places Option A at the chooser's position.
        Assert.Equal("Option A(Clone)", chooser.GetChild(0).name);
        Near(chooser.position, chooser.GetChild(0).position);
        Do("click Next Option");
        Assert.Equal("Option B(Clone)", chooser.GetChild(0).name);
        // The second click replaces A with B, leaving a single child.
        Assert.Equal(1, chooser.childCount);
        Do("click Next Option");
        // The third click leaves the chooser empty, and the fourth starts again with A.
        Assert.Equal(0, chooser.childCount);
        Do("click Next Option");
        Assert.Equal("Option A(Clone)", chooser.GetChild(0).name);
    }

    [Fact]
    public void RemappedKeyDrivesItsActionNextTime()
    {
        // Rebinds the first Jump binding to J before restarting.
        Player.GetComponent<PlayerInput>().actions.FindActionMap("player")["Jump"].ApplyBindingOverride(0, "<Keyboard>/j");
        Program.Start();
        Do("click Play", "press space", "release space", "wait 0.3");
        // After the restart, space no longer jumps, so the override was kept.
        Near(new Vector3(0, 1, 0), Player.position);
        Do("press j", "release j", "wait 0.3");
        Assert.True(Player.position.y > 2);
        // The Retry binding still displays as R.
        Assert.Equal("R", Player.GetComponent<PlayerInput>().actions.FindActionMap("player")["Retry"].GetBindingDisplayString());
    }
}
