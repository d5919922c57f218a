/*
 * Requires a Button on the same object; OnSubmit has an empty body.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class AMAISButton : MonoBehaviour
{
    public void OnSubmit()
    {

    }
}
