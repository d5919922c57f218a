/*
 * Saves and loads binding overrides of the "player" action map in LastKeyMap.txt under the
 * persistent data path, loading on enable and saving on disable. Each action is stored as its name
 * followed by its bindings' override paths, joined with %BIND%; actions are joined with %ACTION%
 * plus a newline. SaveKeyMap uses the map field that LoadKeyMap or ChangeBinding sets, so one of
 * them must run first. The saveName argument is not read.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using UnityEngine.InputSystem;

public class SaveBindingUI : MonoBehaviour
{
    public InputActionAsset actions;
    private InputActionMap player;
    private InputAction action;
    private string bindingSeparator = "%BIND%";
    private string actionSeparator = "%ACTION%\n";

    public void ChangeBinding()
    {
        player = actions.FindActionMap("player");
        action = player["Jump"];
        action.Disable();
        action.Enable();
        foreach (var a in action.bindings)
        {
        }
        if (!action.bindings[0].isComposite)
        {
            var bind = action.bindings[0];
            
        }
    }

    public void SaveKeyMap(string saveName)
    {
        List<string> fullComposition = new List<string>();
        List<string> singleActions = new List<string>();
        foreach (var a in player)
        {
            singleActions.Clear();
            singleActions.Add(a.name);
            foreach (var b in a.bindings)
            {
                // A binding with no override gives an empty field; for an action with two bindings
                // where only the second is overridden, the line is "Jump%BIND%%BIND%<Keyboard>/w".
                singleActions.Add(b.overridePath);
            }
            fullComposition.Add(string.Join(bindingSeparator, singleActions));
        }
        File.WriteAllText(Application.persistentDataPath + "/LastKeyMap.txt", string.Join(actionSeparator, fullComposition));
    }

    public void LoadKeyMap(string saveName)
    {
        player = actions.FindActionMap("player");
        if (!File.Exists(Application.persistentDataPath + "/LastKeyMap.txt"))
        {
            return;
        }
        string[] textArray = File.ReadAllText(Application.persistentDataPath + "/LastKeyMap.txt").Split(new string[] { actionSeparator }, System.StringSplitOptions.None);
        foreach(string s in textArray)
        {
            string[] bindingArray = s.Split(new string[] { bindingSeparator }, System.StringSplitOptions.None);
            List<string> bindingList = new List<string>(bindingArray);
            // Drops the action name, so that bindingList[i] lines up with binding index i.
            bindingList.RemoveAt(0);
            action = player[bindingArray[0]];
            // The action is disabled while its overrides are applied and is enabled again
            // afterwards.
            action.Disable();
            for(int i = 0; i < action.bindings.Count; i++)
            {
                // An empty entry keeps the default binding.
                if(bindingList[i].Length > 0)
                {
                    action.ApplyBindingOverride(i,bindingList[i]);
                }
            }
            action.Enable();
        }
    }
    public void OnDevKey()
    {
        player = actions.FindActionMap("player");
        action = player["Jump"];
        foreach(var bind in action.bindings) { 
        
        }
    }
    public void OnEnable()
    {
        LoadKeyMap("");
    }
    public void OnDisable()
    {
        SaveKeyMap("");
    }
    private void RemapButtonClicked(InputAction actionToRebind)
    {
         actionToRebind.ChangeBindingWithPath(" ");
    }
}
