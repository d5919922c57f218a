/*
 * On enable, reveals the linked next selector once the saved "lvlReached" value reaches that
 * selector's lvlReachedNeeded.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class lvl_Selector_Opener : MonoBehaviour
{
    [SerializeField]
    lvl_Selector_Opener nextLvlToOpen;
    public int lvlReachedNeeded;

    // Start is called before the first frame update
    void Start()
    {

    }
    void OnEnable()
    {
        Debug.Log(gameObject.name + " pre lvlReached " + PlayerPrefs.GetInt("lvlReached") + " nextToOpen " + (nextLvlToOpen != null ? nextLvlToOpen.lvlReachedNeeded.ToString() : "null"));
        // PlayerPrefs.GetInt returns 0 when the key is missing. Enabling the next selector runs
        // its own OnEnable, so unlocking carries on down the chain.
        if (nextLvlToOpen != null && PlayerPrefs.GetInt("lvlReached") >= nextLvlToOpen.lvlReachedNeeded)
        {
            Debug.Log(gameObject.name + " lvlReached " + PlayerPrefs.GetInt("lvlReached") + " nextToOpen " + nextLvlToOpen.lvlReachedNeeded);
            nextLvlToOpen.gameObject.SetActive(true);
        }
    }
}
