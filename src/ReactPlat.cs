using System.Collections;
using UnityEngine;

/// <summary>
/// A platform that falls under the player's weight: the first StartFalling starts, after m_Delay seconds, a
/// fall along the player's down at m_FallSpeed. Restart stops it where Restart_Position put it.
/// </summary>
public class ReactPlat : MonoBehaviour
{
    public float m_Delay = 0.5f;
    public float m_FallSpeed = 3f;

    private bool m_IsTriggered = false;
    private bool m_IsFalling = false;
    private Vector3 m_FallDirection;

    public void StartFalling(Vector3 up)
    {
        if (m_IsTriggered)
        {
            return;
        }
        m_IsTriggered = true;
        m_FallDirection = -up;
        StartCoroutine("Falling");
    }

    IEnumerator Falling()
    {
        yield return new WaitForSeconds(m_Delay);
        m_IsFalling = true;
    }

    void FixedUpdate()
    {
        if (m_IsFalling)
        {
            transform.position += m_FallDirection * m_FallSpeed * Time.fixedDeltaTime;
        }
    }

    public void Restart()
    {
        StopCoroutine("Falling");
        m_IsTriggered = false;
        m_IsFalling = false;
    }
}
