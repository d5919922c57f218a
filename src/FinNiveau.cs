using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class FinNiveau : MonoBehaviour
{
    private int nb_scene;
    // Start is called before the first frame update
    void Start()
    {
        // Read in Start, so NextLvl must not run before it, or the modulo divides by zero.
        nb_scene = SceneManager.sceneCountInBuildSettings;
    }

    // Update is called once per frame
    void Update()
    {

    }
    void OnEnable()
    {

    }
    public void NextLvl()
    {
        Debug.Log("NextLvl");
        // Wraps to the first scene: with 3 scenes, index 2 loads index 0.
        SceneManager.LoadScene((SceneManager.GetActiveScene().buildIndex+1) % nb_scene);
    }
    public void Retry()
    {
        Debug.Log("Retry");
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }
    public void Quit()
    {
        Debug.Log("Quit");
        Application.Quit();
    }
}
