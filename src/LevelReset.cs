/*
 * Clicking this object reloads, by name, the scene at index 0 among the currently loaded scenes.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class LevelReset : MonoBehaviour, IPointerClickHandler
{
    public void OnPointerClick(PointerEventData data)
    {
       
        SceneManager.LoadScene(SceneManager.GetSceneAt(0).name);
    }
    // Update is called once per frame
    void Update()
    {
        
    }
}
