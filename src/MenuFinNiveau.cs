using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using UnityEngine.InputSystem;

public class MenuFinNiveau : MonoBehaviour
{
    /// <summary>
    /// -1 means unset; a value assigned before Start is kept.
    /// </summary>
    private int _nNextScene = -1;
    public int NextScene
    {
        get { return _nNextScene; }
        set { _nNextScene = value; }
    }

    public Text temps;
    [SerializeField]
    Button firstButton;
    [SerializeField]
    PlayerInput playerInput;

    void Start()
    {
        Debug.Log(gameObject.name + " NextScene " + NextScene);

        if (NextScene == -1)
        {
            Debug.Log(gameObject.name + " SceneManager.sceneCountInBuildSettings " + SceneManager.sceneCountInBuildSettings);
            // Wraps to the first scene: with 4 scenes and active index 3, NextScene becomes 0.
            NextScene = (SceneManager.GetActiveScene().buildIndex + 1) % SceneManager.sceneCountInBuildSettings;
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnDisable()
    {
        Cursor.visible = false;
        temps.text = "1234";

        // Undoes what OnEnable set, so hiding the menu resumes play.
        Time.timeScale = 1f;
        playerInput.SwitchCurrentActionMap("Player");
    }
    void OnEnable()
    {
        Cursor.visible = true;
        temps.text = string.Format("{0:00.00}", Time.timeSinceLevelLoad);
        // Showing the menu freezes time and takes input onto the UI map.
        Time.timeScale = 0f;
        playerInput.SwitchCurrentActionMap("UI");
        firstButton.Select();
        // This is my solution for the bug where I first have to navigate with arrow keys once to navigate with the keyboard, which shouldn't be the case? 
        // I might be an idiot and this is not actually intended behaviour though. 
        // https://forum.unity.com/threads/navigation-is-disabled-until-the-first-selection.866917/
        firstButton.OnSelect(new BaseEventData(EventSystem.current));
    }

    public void Retry()
    {

        // Time scale outlives a scene load, so it is reset before loading or the new scene would
        // start frozen.
        Time.timeScale = 1f;
        playerInput.SwitchCurrentActionMap("Player");
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }
    public void NextLvl()
    {
        if (NextScene > PlayerPrefs.GetInt("lvlReached"))
        {
            PlayerPrefs.SetInt("lvlReached", NextScene);
        }
        Time.timeScale = 1f;
        playerInput.SwitchCurrentActionMap("Player");
        SceneManager.LoadScene(NextScene);
    }
    public void Quit()
    {
        Debug.Log("Quit");
        Application.Quit();
    }
}
