using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.SceneUtils;

/// <summary>
/// The host's part of Unity's editor: the scenes, laid out in code, in the build order Menu, Level 1, Level 2.
/// Private [SerializeField] fields are set as the inspector would.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        SceneManager.AddScene("Menu", BuildMenu);
        SceneManager.AddScene("Level 1", BuildLevel);
        SceneManager.AddScene("Level 2", BuildLevel);
    }

    /// <summary>
    /// Finds public fields and private ones declared on T itself, not a base class's private ones;
    /// an unknown name makes SetValue throw. Returns the target so calls chain.
    /// </summary>
    static T Set<T>(this T target, string field, object value)
    {
        typeof(T).GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
        return target;
    }

    static GameObject Make(string name, Vector3 position, Transform parent = null, bool active = true)
    {
        var go = new GameObject(name);
        // Not keeping world position, so the given position is local to the parent.
        if (parent != null) go.transform.SetParent(parent, false);
        go.transform.localPosition = position;
        go.SetActive(active);
        return go;
    }

    static GameObject Box(string name, Vector3 position, Vector3 size, bool trigger = false, Transform parent = null)
    {
        GameObject go = Make(name, position, parent);
        BoxCollider box = go.AddComponent<BoxCollider>();
        box.size = size;
        box.isTrigger = trigger;
        return go;
    }

    static Text MakeText(string name, Transform parent) => Make(name, Vector3.zero, parent).AddComponent<Text>();

    static Button MakeButton(string name, Transform parent, UnityAction onClick)
    {
        Button button = Make(name, Vector3.zero, parent).AddComponent<Button>();
        button.onClick.AddListener(onClick);
        return button;
    }

    static void BuildMenu()
    {
        Make("EventSystem", Vector3.zero).AddComponent<EventSystem>();
        FinNiveau play = Make("Play", Vector3.zero).AddComponent<FinNiveau>();
        play.gameObject.AddComponent<Button>().onClick.AddListener(play.NextLvl);
        MakeButton("Quit", null, play.Quit);

        // Level 2's entry is made first and inactive, so it exists when level 1's entry gets it as
        // nextLvlToOpen.
        lvl_Selector_Opener second = MakeButton("Level 2 Entry", null, () => SceneManager.LoadScene(2)).gameObject.AddComponent<lvl_Selector_Opener>();
        second.lvlReachedNeeded = 2;
        second.gameObject.SetActive(false);
        lvl_Selector_Opener first = MakeButton("Level 1 Entry", null, () => SceneManager.LoadScene(1)).gameObject.AddComponent<lvl_Selector_Opener>();
        first.lvlReachedNeeded = 1;
        first.Set("nextLvlToOpen", second);

        Exemple presence = Make("Presence", Vector3.zero).AddComponent<Exemple>();
        MakeButton("Update Presence", presence.transform, presence.Click);

        // Kept inactive, so Find and the status see only its copy, which Instantiate names
        // "MenuUI(Clone)" and activates.
        GameObject menuUI = Make("MenuUI", Vector3.zero, null, false);
        MakeText("Title", menuUI.transform).text = "Platformer";
        Make("MenuLoader", Vector3.zero).AddComponent<MenuSceneLoader>().menuUI = menuUI;
        Make("LevelReset", Vector3.zero).AddComponent<LevelReset>();
    }

    static void BuildLevel()
    {
        Make("EventSystem", Vector3.zero).AddComponent<EventSystem>();
        // Floor top at y 0, x from -20 to 20, z from -20 to 10; the wall stands on it from z 10 to
        // 11, up to y 10.
        Box("Floor", new Vector3(0, -0.5f, -5), new Vector3(40, 1, 30));
        Box("Wall", new Vector3(0, 5, 10.5f), new Vector3(40, 10, 1));
        // Read from the program's own folder; a missing file throws while the scene is built.
        InputActionAsset controls = InputActionAsset.FromJson(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Controls.inputactions")));

        // The player and its camera.
        GameObject player = Make("Player", new Vector3(0, 1, 0));
        Rigidbody body = player.AddComponent<Rigidbody>();
        body.useGravity = false;
        body.drag = 0.2f;
        player.AddComponent<CapsuleCollider>();
        player.AddComponent<AudioSource>();
        GameObject eye = Make("PlayerCamera", new Vector3(0, 0.6f, 0), player.transform);
        eye.tag = "MainCamera";
        ChanginRigidBody crb = player.AddComponent<ChanginRigidBody>()
            .Set("m_JumpSound", new AudioClip { name = "jump" })
            .Set("m_LandSound", new AudioClip { name = "land" })
            .Set("m_FootstepSounds", new[] { new AudioClip { name = "footstep" } });
        crb.cam = eye.AddComponent<Camera>();
        crb.walkSpeed = 5;
        crb.rotationSpeed = 0.1f;
        crb.jumpSpeed = new Vector3(0, 300, 0);
        crb.m_PlaneChangeSpeed = 0.5f;
        crb.m_RetourCameraSpeed = 0.3f;
        // Upright, written as 360 so that it never equals eulerAngles (0..360): a zone's turn, which leaves
        // m_WantedRotation as it is, then runs its full time instead of being taken as already reached.
        crb.m_WantedRotation = new Vector3(0, 0, 360);
        ControlScript control = player.AddComponent<ControlScript>();

        // What the player shows on screen.
        GameObject panel = Make("MessagePanel", Vector3.zero);
        player.AddComponent<Send_Game_Message>()
            .Set("GameMessagePanel", panel)
            .Set("GameMessageText", MakeText("MessageText", panel.transform))
            .tempsAffichage = 3;
        AutoRecenter recenter = player.AddComponent<AutoRecenter>().Set("dieCountLabel", MakeText("DieCountLabel", null));
        recenter.m_checkTime = 1;
        recenter.m_PositionToRecenterTo = new Vector3(0, 1, 0);
        recenter.m_MinX = recenter.m_MinZ = -40;
        recenter.m_MaxX = recenter.m_MaxZ = 40;
        recenter.m_MinY = -10;
        recenter.m_MaxY = 30;
        player.AddComponent<Object_Gatherer>();
        PlayerInput input = player.AddComponent<PlayerInput>();
        input.actions = controls;
        player.AddComponent<SaveBindingUI>().actions = controls;

        // The pause menu and the controls menu.
        GameObject pause = Make("PauseMenu", Vector3.zero, null, false);
        GameObject menuControl = Make("ControlsMenu", Vector3.zero, null, false);
        control.menuPause = pause.AddComponent<MenuPause>().Set("player", crb);
        MakeButton("Controls", pause.transform, () => { pause.SetActive(false); menuControl.SetActive(true); });
        // ControlScript's menuControl is set by reflection, unlike its menuPause; the
        // MenuControl's own menuControl field gets the menu object.
        control.Set("menuControl", menuControl.AddComponent<MenuControl>()
            .Set("player", crb)
            .Set("menuControl", menuControl)
            .Set("firstButton", MakeButton("Back", menuControl.transform, () => { menuControl.SetActive(false); pause.SetActive(true); }))
            .Set("invertX", Make("InvertX", Vector3.zero, menuControl.transform).AddComponent<Toggle>())
            .Set("invertY", Make("InvertY", Vector3.zero, menuControl.transform).AddComponent<Toggle>()));

        // Zones that turn the player between standing on the floor and standing on the wall: one behind the
        // start, one up the wall, and a crate pulled by its own force that falls through the first.
        foreach (GameObject box in new[] { Box("GravityZone", new Vector3(0, 1.5f, -6), new Vector3(20, 3, 3), true),
            Box("WallZone", new Vector3(0, 6.5f, 9), new Vector3(20, 3, 3), true) })
        {
            // GravityZone spans y 0 to 3 and z -7.5 to -4.5; WallZone spans y 5 to 8 and z 7.5 to
            // 10.5, past the wall's face at z 10.
            GravityChanger zone = box.AddComponent<GravityChanger>();
            // Turning (0, 1, 0) by -90 around X gives (0, 0, -1), pointing out of the wall's face;
            // 90 turns it back.
            zone.m_Axe_Up1 = new Vector3(0, 1, 0);
            zone.m_Axe_Up2 = new Vector3(0, 0, -1);
            zone.m_Angle_12 = new Vector3(-90, 0, 0);
            zone.m_Angle_21 = new Vector3(90, 0, 0);
        }
        // At x -8, z -6 the crate lies over GravityZone (x -10 to 10) and falls through it from y
        // 6.
        GameObject crate = Box("Crate", new Vector3(-8, 6, -6), Vector3.one);
        crate.AddComponent<Rigidbody>().useGravity = false;
        // With gravity off this force alone pulls it: -9.81 on y, at the default mass of 1 an
        // ordinary fall.
        crate.AddComponent<ConstantForce>().force = new Vector3(0, -9.81f, 0);

        // Under the left half, a secure box whose border brings a falling body back.
        configureSecureBox secure = Make("SecureBox", Vector3.zero).AddComponent<configureSecureBox>();
        // Local to SecureBox at the origin: x -30 to 0, y about -5, z -35 to 25, under the floor's
        // left half.
        GameObject border = Box("Border", new Vector3(-15, -5, -5), new Vector3(30, 1, 60), true, secure.transform);
        secure.borders = new[] { border.AddComponent<Teleport>() };
        border.AddComponent<Stoper>();
        border.AddComponent<Stander>();
        secure.m_IsTeleporting = secure.m_IsStoping = secure.m_IsForcingToStand = true;
        secure.m_ApparitionPoint = new Vector3(0, 1, -2);
        secure.m_NewOrientation = new Vector3(0, 90, 0);

        // On the right, a platform that falls under the player, and a ball to gather, both put back on Retry.
        GameObject platform = Box("FallingPlatform", new Vector3(22, -0.5f, 0), new Vector3(4, 1, 4));
        platform.tag = "WeightReact";
        platform.AddComponent<Rigidbody>().isKinematic = true;
        platform.AddComponent<ReactPlat>();
        platform.AddComponent<Restart_Position>();
        GameObject ball = Box("Ball", new Vector3(-3, 0.25f, 0), new Vector3(0.5f, 0.5f, 0.5f));
        ball.tag = "Gatherable";
        ball.AddComponent<Rigidbody>();
        ball.AddComponent<Restart_Position>();

        // The goal: fireworks that hold the end menu.
        GameObject fireworks = Make("Fireworks", Vector3.zero, null, false);
        MenuFinNiveau end = fireworks.AddComponent<MenuFinNiveau>();
        end.temps = MakeText("LevelTime", fireworks.transform);
        end.Set("playerInput", input).Set("firstButton", MakeButton("Next", fireworks.transform, end.NextLvl));
        MakeButton("Retry", fireworks.transform, end.Retry);
        MakeButton("Quit", fireworks.transform, end.Quit);
        Box("Goal", new Vector3(-5, 1.5f, 5), new Vector3(2, 3, 2), true).AddComponent<FeuDArtifice>().boom = fireworks.AddComponent<ParticleSystem>();

        // Views to switch between, a platform chooser with two option prefabs, and a target placed by the mouse.
        CameraSwitch views = Make("Views", Vector3.zero).AddComponent<CameraSwitch>();
        views.text = MakeText("ViewName", views.transform);
        views.objects = new[] { Make("Front View", Vector3.zero, views.transform), Make("Side View", Vector3.zero, views.transform, false) };
        MakeButton("Next View", null, views.NextCamera);
        chose_plateform chooser = Make("Chooser", new Vector3(12, 0.5f, -15)).AddComponent<chose_plateform>();
        // Not children of the chooser, so these positions are world positions.
        chooser.optionList = new[] { Box("Option A", new Vector3(0, 5, 0), new Vector3(2, 1, 2)), Box("Option B", Vector3.zero, new Vector3(4, 1, 1)) };
        foreach (GameObject option in chooser.optionList) option.SetActive(false);
        MakeButton("Next Option", null, chooser.NextOption);
        // setTargetOn takes the receiver's GameObject, where the SetTarget message lands.
        Make("Target", Vector3.zero).AddComponent<PlaceTargetWithMouse>().setTargetOn = Make("TargetReceiver", Vector3.zero).AddComponent<TargetReceiver>().gameObject;
    }
}

/// <summary>The example's receiver of PlaceTargetWithMouse's SetTarget message.</summary>
public class TargetReceiver : MonoBehaviour
{
    public Transform target;

    /// <summary>
    /// Reached by name through a message, so renaming it leaves the message without a receiver.
    /// </summary>
    void SetTarget(Transform t)
    {
        target = t;
        Debug.Log("SetTarget " + t.position);
    }
}
