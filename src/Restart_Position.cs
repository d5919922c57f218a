/*
 * Records a reset state for each object and keeps all live instances in a static list, so
 * RestartAll can put every one back. Start registers the instance and, if no recenter position was
 * set, captures the current position and rotation; OnDestroy unregisters it. Restart applies the
 * active state, position, velocity and orientation as the flags allow, then resets any ReactPlat
 * on the same object.
 */
using System.Collections.Generic;
using UnityEngine;

public class Restart_Position : MonoBehaviour
{
    public Vector3 m_PositionToRecenterTo = new Vector3(0, 0, 0);

    public bool m_AndStop = true;
    public Vector3 m_NewVelocity = new Vector3(0, 0, 0);

    public bool m_AndStand = true;
    public Vector3 m_NewOrientation = new Vector3(0, 0, 0);

    public bool m_AndActive = true;
    public bool m_NewActiveState = true;

    static private List<Restart_Position> allToRestart = new List<Restart_Position>();
    // Start is called before the first frame update
    void Start()
    {
        // A zero vector means unset, so the object's starting transform is used; a target at the
        // world origin is replaced the same way.
        if ((m_PositionToRecenterTo.x == 0) && (m_PositionToRecenterTo.y == 0) && (m_PositionToRecenterTo.z == 0))
        {
            m_PositionToRecenterTo = this.transform.position;
            m_NewOrientation = this.transform.eulerAngles;
        }
        allToRestart.Add(this);
        foreach (Restart_Position rp in allToRestart) {
        }
    }

    void OnDestroy()
    {
        allToRestart.Remove(this);
    }
    // Update is called once per frame
    void Update()
    {
        
    }

    public void Restart() 
    {
        if (m_AndActive)
        {
            this.gameObject.SetActive(m_NewActiveState);
        }
        transform.position = m_PositionToRecenterTo;
        if (m_AndStop)
        {
            // When m_AndStop is true, this object needs a Rigidbody.
            transform.gameObject.GetComponent<Rigidbody>().velocity = m_NewVelocity;
        }
        if (m_AndStand)
        {
            transform.eulerAngles = m_NewOrientation;
        }
        ReactPlat rp = this.GetComponent<ReactPlat>();
        if (rp != null)
        {
            rp.Restart();
        }
       
    }
    static public void RestartAll()
    {
        Debug.Log("#########nb restart : "+allToRestart.Count);
        foreach (Restart_Position rp in allToRestart)
        {
            // Activates each object first, so that Restart can then set it to m_NewActiveState.
            rp.gameObject.SetActive(true);
            rp.Restart();
        }
    }
    static public void Empty()
    {
        allToRestart.Clear();
    }
    static public List<Restart_Position> GetList()
    {
        return allToRestart;
    }

    public override string ToString()
    {
        return m_PositionToRecenterTo.ToString();
    }
}
