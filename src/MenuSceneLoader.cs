/*
 * On Awake, instantiates a copy of the menuUI prefab and keeps its reference.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuSceneLoader : MonoBehaviour
{
    public GameObject menuUI;
    private GameObject m_Go;
    void Awake()
    {
        if(m_Go == null)
        {
            m_Go = Instantiate(menuUI);
        }
    }
}
