using UnityEngine;

[RequireComponent(typeof(Collider))]
public class Teleport : MonoBehaviour
{
    public Vector3 m_ApparitionPoint;
    private Collider teleportCollider;

    public bool m_IsTeleporting;

    // Start is called before the first frame update
    void Start()
    {
        teleportCollider = this.gameObject.GetComponent<Collider>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    void OnTriggerEnter(Collider other)
    {
        if (m_IsTeleporting)
        {
            // Any entering collider is moved to the world-space point. It keeps its rotation, and its
            // velocity is not touched, so it carries its momentum through.
            other.transform.SetPositionAndRotation(m_ApparitionPoint,other.transform.rotation);
            Debug.Log(this.gameObject.name+" teleport "+other.name+" to : "+m_ApparitionPoint.ToString());
        }
    }
}
