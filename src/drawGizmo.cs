/*
 * When the object is selected in the editor, draws the shared mesh of its own MeshCollider in
 * m_GizmoColor, both as a wireframe and solid.
 */
using UnityEngine;
using UnityEngine.UI;

public class drawGizmo : MonoBehaviour
{
    public MeshCollider mycollider;
    public bool m_IsWire = true;
    public Color m_GizmoColor = Color.red;

    // Start is called before the first frame update
    void Start()
    {
    }
    void Update()
    {
    }
    void OnDrawGizmosSelected()
    {
        Gizmos.color = m_GizmoColor;
        Gizmos.DrawWireMesh(gameObject.GetComponent<MeshCollider>().sharedMesh);
        Gizmos.DrawMesh(gameObject.GetComponent<MeshCollider>().sharedMesh);
       
    }
}
