using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// On the player: picks up the "Gatherable" objects it touches, readies the last one in front of the camera
/// on PrepareThrow and throws it along the camera's forward on Throw.
/// </summary>
public class Object_Gatherer : MonoBehaviour
{
    public float m_ThrowSpeed = 10f;
    public float m_HoldDistance = 1.5f;

    private List<GameObject> m_Gathered = new List<GameObject>();
    private GameObject m_Readied;

    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "Gatherable")
        {
            collision.gameObject.SetActive(false);
            m_Gathered.Add(collision.gameObject);
        }
    }

    public void PrepareThrow()
    {
        if (m_Gathered.Count == 0)
        {
            return;
        }
        Transform cam = GetComponent<ChanginRigidBody>().cam.transform;
        m_Readied = m_Gathered[m_Gathered.Count - 1];
        m_Readied.transform.position = cam.position + cam.forward * m_HoldDistance;
        m_Readied.SetActive(true);
        Rigidbody body = m_Readied.GetComponent<Rigidbody>();
        body.velocity = Vector3.zero;
        body.isKinematic = true;
    }

    public void Throw()
    {
        if (m_Readied == null)
        {
            return;
        }
        Rigidbody body = m_Readied.GetComponent<Rigidbody>();
        body.isKinematic = false;
        body.velocity = GetComponent<ChanginRigidBody>().cam.transform.forward * m_ThrowSpeed;
        m_Gathered.Remove(m_Readied);
        m_Readied = null;
    }

    public void Restart()
    {
        if (m_Readied != null)
        {
            m_Readied.GetComponent<Rigidbody>().isKinematic = false;
        }
        m_Gathered.Clear();
        m_Readied = null;
    }
}
