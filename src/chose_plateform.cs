using UnityEngine;

/// <summary>
/// Shows one prefab from optionList at a time as a child of this object, or none when currentOption
/// is -1.
/// </summary>
public class chose_plateform : MonoBehaviour
{
    public GameObject[] optionList;
    public int currentOption = -1;
    public GameObject instance;

    void OnDrawGizmos()
    {
        Gizmos.DrawSphere(transform.position, 1);
    }

    void OnDrawGizmosSelected()
    {
        Gizmos.DrawWireSphere(transform.position, 1.1f);
    }

    public void NextOption()
    {
        //We remove the current option
        if (instance != null)
        {
            DestroyImmediate(instance);
            instance = null;
        }

        //And we show the next one
        currentOption++;
        // Cycles -1, 0 and so on up to Length-1, then back to -1. With an empty list, nothing is
        // ever shown.
        if (currentOption >= optionList.Length)
        {
            currentOption = -1;
        }
        else
        {
            //We put it as child of the parent
            instance = Instantiate(optionList[currentOption]);
            // Setting position afterwards puts the instance at the parent's position whatever its
            // prefab offset is.
            instance.transform.SetParent(transform, false);
            //As child of the parent, we set the local position so its at (0,0,0)
            instance.transform.position = transform.position;
        }
    }
}
