/*
 * When m_IsStoping is set, an object entering this trigger that has a Rigidbody on its own
 * GameObject has its attached body's velocity set to zero.
 */
using UnityEngine;

[RequireComponent(typeof(Collider))]
public class Stoper : MonoBehaviour
{
    public bool m_IsStoping = false;

    private void OnTriggerEnter(Collider other)
    {
        if (m_IsStoping)
        {
            if (other.gameObject.GetComponent<Rigidbody>())
            {
                other.attachedRigidbody.velocity = new Vector3(0, 0, 0);
                Debug.Log(this.gameObject.name + " stoped " + other.name);
            }
        }
    }

}
