using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The pause menu. Save keeps the active scene and the player's place in PlayerPrefs under a name; Load
/// reloads that scene, and the menu of the new scene, shown while isLoading, puts the player back.
/// </summary>
public class MenuPause : MonoBehaviour
{
    public static bool isLoading = false;
    private static string loadName;

    [SerializeField]
    private ChanginRigidBody player;
    // Set on the menu whose scene is being left, so that only the reloaded scene's menu restores.
    private bool m_IsLeaving = false;

    void OnEnable()
    {
        if (isLoading && !m_IsLeaving)
        {
            Vector3 position = Vector3.zero;
            Vector3 rotation = Vector3.zero;
            for (int i = 0; i < 3; i++)
            {
                position[i] = PlayerPrefs.GetFloat(loadName + "Position" + i);
                rotation[i] = PlayerPrefs.GetFloat(loadName + "Rotation" + i);
            }
            player.transform.SetPositionAndRotation(position, Quaternion.Euler(rotation));
            isLoading = false;
        }
    }

    public void Save(string saveName)
    {
        PlayerPrefs.SetInt(saveName + "Scene", SceneManager.GetActiveScene().buildIndex);
        for (int i = 0; i < 3; i++)
        {
            PlayerPrefs.SetFloat(saveName + "Position" + i, player.transform.position[i]);
            PlayerPrefs.SetFloat(saveName + "Rotation" + i, player.transform.eulerAngles[i]);
        }
    }

    public void Load(string saveName)
    {
        if (!PlayerPrefs.HasKey(saveName + "Scene"))
        {
            return;
        }
        isLoading = true;
        loadName = saveName;
        m_IsLeaving = true;
        SceneManager.LoadScene(PlayerPrefs.GetInt(saveName + "Scene"));
    }
}
