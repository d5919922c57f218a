/*
 * At start, copies one set of settings onto every Teleport in borders and onto the Stoper and
 * Stander components of the same objects.
 */
using UnityEngine;

public class configureSecureBox : MonoBehaviour
{

    public Teleport[] borders;
    public bool m_IsTeleporting;
    public Vector3 m_ApparitionPoint;
    public bool m_IsStoping;
    public bool m_IsForcingToStand;
    public Vector3 m_NewOrientation;
    // Start is called before the first frame update
    void Start()
    {
        gameObject.transform.GetChild(0);

        // Only enabled options are pushed, so a false flag leaves each border's own value. The
        // Stoper and Stander branches need those components on every border, or the assignment
        // throws.
        if (m_IsTeleporting)
        {
            foreach (Teleport border in borders)
            {
                border.m_ApparitionPoint = m_ApparitionPoint;
                border.m_IsTeleporting = m_IsTeleporting;
            }
        }
        if (m_IsStoping)
        {
            foreach (Teleport border in borders)
            {
                border.gameObject.GetComponent<Stoper>().m_IsStoping = m_IsStoping;
            }
        }
        if (m_IsForcingToStand)
        {
            foreach (Teleport border in borders)
            {
                border.gameObject.GetComponent<Stander>().m_IsForcingToStand = m_IsForcingToStand;
                border.gameObject.GetComponent<Stander>().m_NewOrientation = m_NewOrientation;
            }
        }

    }

    // Update is called once per frame
    void Update()
    {

    }
}
