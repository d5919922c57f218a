/*
 * When m_IsForcingToStand is set, any object entering this trigger has its world Euler rotation
 * set to m_NewOrientation, and the change is logged.
 */
using UnityEngine;

public class Stander : MonoBehaviour
{
    public bool m_IsForcingToStand = false;
    public Vector3 m_NewOrientation;

    private void OnTriggerEnter(Collider other)
    {
        if (m_IsForcingToStand)
        {
            if (other.gameObject.GetComponent<Transform>())
            {
                other.transform.eulerAngles = m_NewOrientation;
                Debug.Log(this.gameObject.name + " standed " + other.name+" "+m_NewOrientation.ToString());
            }
        }
    }
}
