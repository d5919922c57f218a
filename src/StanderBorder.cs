using UnityEngine;

/// <summary>
/// This component has no behaviour of its own, since both Unity callbacks are empty.
/// </summary>
public class StanderBorder : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
