/*
 * Keeps an object inside an axis-aligned box and puts it back when it leaves. A repeating timer
 * checks the position, and the next Update does the move. Moving the object also resets its
 * velocity and orientation if those options are on, and bumps the fail counters. Update also
 * refreshes a Text label with the counters and elapsed time. OnDrawGizmosSelected draws the box
 * and the return point in the editor.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.InputSystem;

public class AutoRecenter : MonoBehaviour
{
    public float m_checkTime = 5f;
    public float m_MaxX = 10000f;
    public float m_MaxY= 10000f;
    public float m_MaxZ = 10000f;
    public float m_MinX = -10000f;
    public float m_MinY = -10000f;
    public float m_MinZ = -10000f;

    public Vector3 m_PositionToRecenterTo = new Vector3(0f, 0f, 0f);

    
    public bool m_AndStop = true;
    public Vector3 m_NewVelocity = new Vector3(0f, 0f, 0f);
    
    public bool m_AndStand = true;
    public Vector3 m_NewOrientation = new Vector3(0f, 0f, 0f);

    public Color m_GizmoBoxColor = Color.magenta;
    public Color m_GizmoReturnColor = Color.blue;

    [SerializeField]
    private Text dieCountLabel;

    /// <summary>
    /// Static, so it is shared by every instance and keeps counting across rounds, while
    /// localDieCount belongs to this instance only.
    /// </summary>
    static int dieCount = 0;
    int localDieCount = 0;
    float localTime = 0;

    // Start is called just before any of the
    // Update methods is called the first time.
    void Start()
    {
        // The first check runs after one second, then every m_checkTime seconds; later changes to
        // m_checkTime have no effect.
        InvokeRepeating("checkRecenter", 1.0f, m_checkTime);
    }
    void Update()
    {
        // The timer only sets the flag, and the recenter itself happens here on the following
        // Update.
        if (needRecenter) RecenterNow();

        localTime += Time.deltaTime;
        dieCountLabel.text = 
            "Suicide Attempt : " + dieCount.ToString() + "\n" +
            "This round : " + localDieCount.ToString() + "\n" +
            "Time : " + string.Format("{0:00.00}", localTime);
    }
    void checkRecenter()
    {
        // The comparisons are strict, so a position exactly on a bound counts as inside.
        if (transform.position.x > m_MaxX ||
            transform.position.x < m_MinX ||
            transform.position.y > m_MaxY ||
            transform.position.y < m_MinY ||
            transform.position.z > m_MaxZ ||
            transform.position.z < m_MinZ)
        {
            needRecenter = true;
            Restart_Position.RestartAll();
        }
    }
    bool needRecenter = false;
    public void RecenterNow()
    {
        needRecenter = false;
        transform.position = m_PositionToRecenterTo;
        if (m_AndStop)
        {
            // Assumes a Rigidbody on this same GameObject.
            gameObject.GetComponent<Rigidbody>().velocity = m_NewVelocity;
        }

        if (m_AndStand)
        {
            transform.eulerAngles = m_NewOrientation;
        }
        dieCount++;
        localDieCount++;
        Object_Gatherer ogMe = GetComponent<Object_Gatherer>();
        if (ogMe != null)
        {
            ogMe.Restart();
        }
        // The message names whatever key is bound to the Retry action in the "player" action map
        // of this object's PlayerInput.
        if(!ControlScript.pressedRetry)
            ControlScript.TheControl.GameMessage.Message("press Retry(" +
                GetComponent<PlayerInput>().actions.FindActionMap("player")["Retry"].GetBindingDisplayString()+") to restart");
            
    }

    void OnDrawGizmosSelected()
    {
        Gizmos.color = m_GizmoBoxColor;
        // The box is centered on the midpoint of the bounds, so min -10 and max 10 give center 0
        // and size 20.
        Gizmos.DrawCube(
            new Vector3((m_MinX + m_MaxX) / 2,
                (m_MaxY + m_MinY) / 2,
                (m_MinZ + m_MaxZ) / 2),
            new Vector3(Mathf.Abs(m_MaxX) + Mathf.Abs(m_MinX),
                Mathf.Abs(m_MaxY) + Mathf.Abs(m_MinY),
                Mathf.Abs(m_MaxZ) + Mathf.Abs(m_MinZ)));
        Gizmos.DrawSphere(
            new Vector3((m_MinX + m_MaxX) / 2,
                (m_MaxY + m_MinY) / 2,
                (m_MinZ + m_MaxZ) / 2),
            1f);

        Gizmos.DrawWireCube(
            new Vector3((m_MinX + m_MaxX) / 2,
                (m_MaxY + m_MinY) / 2,
                (m_MinZ + m_MaxZ) / 2),
            new Vector3(Mathf.Abs(m_MaxX) + Mathf.Abs(m_MinX),
                Mathf.Abs(m_MaxY) + Mathf.Abs(m_MinY),
                Mathf.Abs(m_MaxZ) + Mathf.Abs(m_MinZ)));

        Gizmos.color = m_GizmoReturnColor;
        Gizmos.DrawWireCube(m_PositionToRecenterTo, new Vector3(1, 1, 1));
        Gizmos.DrawWireSphere(m_PositionToRecenterTo, 1f);
    }
}
