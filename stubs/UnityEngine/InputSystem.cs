// Stand-in for Unity's Input System package: the .inputactions JSON, actions, bindings and PlayerInput's
// "Send Messages". Written from what the game's scripts call; not the package's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace UnityEngine.InputSystem
{
    public struct InputBinding
    {
        public string path;
        public string overridePath;
        public bool isComposite;
        public string effectivePath => string.IsNullOrEmpty(overridePath) ? path : overridePath;
    }

    public class InputAction
    {
        public string name;
        internal string m_Type, m_Interactions;
        internal InputBinding[] m_Bindings;
        public bool enabled { get; private set; }

        public IReadOnlyList<InputBinding> bindings => m_Bindings;
        public void Enable() => enabled = true;
        public void Disable() => enabled = false;
        public void ApplyBindingOverride(int bindingIndex, string path) => m_Bindings[bindingIndex].overridePath = path;

        /// <summary>"&lt;Keyboard&gt;/r" shows as "R"; an override is shown in place of its binding.</summary>
        public string GetBindingDisplayString() => string.Join(" | ", m_Bindings.Where(b => !b.isComposite).Select(b =>
        {
            string control = ControlName(b.effectivePath);
            return control.Length == 0 ? "" : char.ToUpperInvariant(control[0]) + control.Substring(1);
        }));

        /// <summary>"&lt;Keyboard&gt;/r" is the control "r".</summary>
        static string ControlName(string path) => path.Substring(path.LastIndexOf('/') + 1);

        /// <summary>The binding of the action that has that path.</summary>
        public InputBinding ChangeBindingWithPath(string path) => m_Bindings.FirstOrDefault(b => b.path == path);

        internal bool IsValue => m_Type == "Value" || m_Type == "PassThrough";
        internal bool SendsRelease => IsValue || (m_Interactions ?? "").Contains("behavior=2");
        internal bool BoundTo(string control) => m_Bindings.Any(b =>
            string.Equals(b.effectivePath, control, StringComparison.OrdinalIgnoreCase)
            || string.Equals(ControlName(b.effectivePath), control, StringComparison.OrdinalIgnoreCase));
    }

    public class InputActionMap : IEnumerable<InputAction>
    {
        public string name;
        internal List<InputAction> m_Actions = new List<InputAction>();

        /// <summary>The action of that name, whatever its case.</summary>
        public InputAction this[string actionName] =>
            m_Actions.FirstOrDefault(a => string.Equals(a.name, actionName, StringComparison.OrdinalIgnoreCase))
            ?? throw new KeyNotFoundException("Cannot find action '" + actionName + "' in map '" + name + "'");

        public void Enable() => m_Actions.ForEach(a => a.Enable());
        public void Disable() => m_Actions.ForEach(a => a.Disable());
        public IEnumerator<InputAction> GetEnumerator() => m_Actions.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
        public override string ToString() => name;
    }

    public class InputActionAsset : Object
    {
        internal List<InputActionMap> m_Maps = new List<InputActionMap>();

        public InputActionMap FindActionMap(string nameOrId) =>
            m_Maps.FirstOrDefault(m => string.Equals(m.name, nameOrId, StringComparison.OrdinalIgnoreCase));

        /// <summary>Reads a .inputactions file: its maps, actions, bindings and interactions.</summary>
        public static InputActionAsset FromJson(string json)
        {
            JsonElement root = JsonDocument.Parse(json).RootElement;
            var asset = new InputActionAsset { name = Text(root, "name") };
            foreach (JsonElement m in root.GetProperty("maps").EnumerateArray())
            {
                var map = new InputActionMap { name = Text(m, "name") };
                JsonElement[] bindings = m.GetProperty("bindings").EnumerateArray().ToArray();
                foreach (JsonElement a in m.GetProperty("actions").EnumerateArray())
                {
                    string actionName = Text(a, "name");
                    map.m_Actions.Add(new InputAction
                    {
                        name = actionName,
                        m_Type = Text(a, "type"),
                        m_Interactions = Text(a, "interactions"),
                        m_Bindings = bindings.Where(b => Text(b, "action") == actionName).Select(b => new InputBinding
                        {
                            path = Text(b, "path"),
                            isComposite = b.TryGetProperty("isComposite", out JsonElement c) && c.GetBoolean(),
                        }).ToArray(),
                    });
                }
                asset.m_Maps.Add(map);
            }
            return asset;
        }

        static string Text(JsonElement e, string property) =>
            e.TryGetProperty(property, out JsonElement v) ? v.GetString() : "";
    }

    public class InputValue
    {
        internal Vector2 m_Value;
        /// <summary>
        /// Any non-zero value counts as pressed here; the package compares against the button press
        /// point.
        /// </summary>
        public bool isPressed => m_Value.magnitude > 0;
        /// <summary>
        /// Always a Vector2 here, so Get&lt;float&gt;() throws; the package returns the control's
        /// float value.
        /// </summary>
        public T Get<T>() => (T)(object)m_Value;
    }

    /// <summary>Unity's "Send Messages" behaviour: an action sends "On&lt;Action&gt;" to its GameObject.</summary>
    public class PlayerInput : MonoBehaviour
    {
        public InputActionAsset actions;
        public string defaultActionMap = "Player";
        public InputActionMap currentActionMap { get; private set; }

        void OnEnable() => SwitchCurrentActionMap(currentActionMap?.name ?? defaultActionMap);
        void OnDisable() => currentActionMap?.Disable();

        public void SwitchCurrentActionMap(string mapNameOrId)
        {
            currentActionMap?.Disable();
            currentActionMap = actions.FindActionMap(mapNameOrId);
            currentActionMap.Enable();
        }

        internal void Send(string control, Vector2 value, bool press)
        {
            if (!isActiveAndEnabled || currentActionMap == null) return;
            foreach (InputAction a in currentActionMap.ToArray())
                if (a.enabled && a.BoundTo(control) && (press || a.SendsRelease))
                    gameObject.SendMessage("On" + a.name, new InputValue { m_Value = press ? value : Vector2.zero });
        }
    }

    /// <summary>The host's side: it presses and releases controls, by path ("&lt;Keyboard&gt;/r") or by name ("r").</summary>
    public static class InputSystem
    {
        public static void Press(string control, Vector2 value) => Send(control, value, true);
        public static void Release(string control) => Send(control, Vector2.zero, false);

        static void Send(string control, Vector2 value, bool press)
        {
            foreach (PlayerInput p in EngineLoop.All<PlayerInput>())
                p.Send(control, value, press);
        }
    }
}
