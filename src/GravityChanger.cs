/*
 * A trigger volume that turns gravity between two configured up axes. When a body with
 * ChanginRigidBody enters, its transform.up is compared with m_Axe_Up1, m_Axe_Up2 and their
 * opposites, and the matching precomputed rotation is passed to InitierRotationPlan. An entering
 * object with a ConstantForce instead has its force vector rotated directly. The two rotations
 * come from the Euler angles m_Angle_12 and m_Angle_21, built once in Start. The comparisons use
 * Unity's approximate Vector3 equality, so up vectors and axes must agree almost exactly.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GravityChanger : MonoBehaviour
{
    public Vector3 m_Axe_Up1;
    public Vector3 m_Axe_Up2;
    public Vector3 m_Angle_12;
    public Vector3 m_Angle_21;
    public float m_ChangeTime;
    float timechanging = 0;

    /// <summary>
    /// Built once in Start, so edits to the angle fields at runtime do not change these rotations.
    /// </summary>
    Quaternion rotation1Vers2;
    Quaternion rotation2Vers1;

    IEnumerator coroutine;


    // Start is called before the first frame update
    void Start()
    {
        rotation1Vers2 = Quaternion.Euler(m_Angle_12);
        rotation2Vers1 = Quaternion.Euler(m_Angle_21);
    }

    /// <summary>
    /// Lerps the target's rotation from its current value toward the chosen rotation over
    /// changeTime seconds. It steps timechanging by the frame time captured when it starts, not by
    /// each frame's own. It returns without moving anything if up matches neither axis, and
    /// timechanging is a shared field that is reset only when the loop ends.
    /// </summary>
    IEnumerator changeDirection(float changeTime, Transform other)
    {
        Debug.Log("_____________________________Coroutine started ");
        Quaternion rotationOld = other.rotation;
        Quaternion rotationNew;
        if (other.up == m_Axe_Up1)
        {
            rotationNew = rotation1Vers2;
        }
        else if (other.up == m_Axe_Up2)
        {
            rotationNew = rotation2Vers1;
        }
        else
        {
            yield break;
        }
        float increment = Time.deltaTime;
        while (timechanging <= changeTime)
        {
            other.rotation = Quaternion.Lerp(rotationOld, rotationNew, timechanging / changeTime);
            yield return null;
            timechanging += increment;
        }
        timechanging = 0;
    }

    // Update is called once per frame
    void Update()
    {
    }
    void OnTriggerEnter(Collider other)
    {
        Debug.Log(other.name);


        ChanginRigidBody playerBody = other.gameObject.GetComponent<ChanginRigidBody>();
        ConstantForce constantForce = other.gameObject.GetComponent<ConstantForce>();

        if (playerBody != null)
        {
            // An axis and its opposite map to the same rotation, so an up equal to -m_Axe_Up1 also
            // gets rotation1Vers2. The four checks are separate ifs, not else-if.
            if (other.gameObject.transform.up == m_Axe_Up1)
            {
                other.gameObject.GetComponent<ChanginRigidBody>().InitierRotationPlan(rotation1Vers2, false);
            }
            if (other.gameObject.transform.up == m_Axe_Up2)
            {
                other.gameObject.GetComponent<ChanginRigidBody>().InitierRotationPlan(rotation2Vers1, false);
            }
            if (other.gameObject.transform.up == -m_Axe_Up1)
            {
                other.gameObject.GetComponent<ChanginRigidBody>().InitierRotationPlan(rotation1Vers2, false);
            }
            if (other.gameObject.transform.up == -m_Axe_Up2)
            {
                other.gameObject.GetComponent<ChanginRigidBody>().InitierRotationPlan(rotation2Vers1, false);
            }
        }
        else if (constantForce != null)
        {
            // Reached only for objects without ChanginRigidBody. Example: with m_Axe_Up1 = (0,1,0)
            // and force (0,-9.81,0), the normalized force (0,-1,0) matches -m_Axe_Up1, so the
            // force is rotated by rotation1Vers2 and keeps its length.
            if (Vector3.Normalize(constantForce.force) == m_Axe_Up1)
            {
                Debug.Log(other.gameObject.name + "11--" + Time.frameCount + "-----" + constantForce.force + "-------m_Axe_Up1 " + m_Axe_Up1 + "m_Axe_Up2 " + m_Axe_Up2);
                constantForce.force = rotation1Vers2 * constantForce.force;
                Debug.Log(other.gameObject.name + "12--" + Time.frameCount + "-----" + constantForce.force + "-------m_Axe_Up1 " + m_Axe_Up1 + "m_Axe_Up2 " + m_Axe_Up2);
            }
            else if (Vector3.Normalize(constantForce.force) == m_Axe_Up2)
            {
                Debug.Log(other.gameObject.name + "21--" + Time.frameCount + "----" + constantForce.force + "-------m_Axe_Up2 " + m_Axe_Up2 + "m_Axe_Up1 " + m_Axe_Up1);
                constantForce.force = rotation2Vers1 * constantForce.force;
                Debug.Log(other.gameObject.name + "22---" + Time.frameCount + "---" + constantForce.force + "-------m_Axe_Up2 " + m_Axe_Up2 + "m_Axe_Up1 " + m_Axe_Up1);
            }
            else if (Vector3.Normalize(constantForce.force) == -m_Axe_Up1)
            {
                Debug.Log(other.gameObject.name + "31--" + Time.frameCount + "----" + constantForce.force + "--------m_Axe_Up1 " + m_Axe_Up1 + "m_Axe_Up2 " + m_Axe_Up2);
                constantForce.force = rotation1Vers2 * constantForce.force;
                Debug.Log(other.gameObject.name + "32--" + Time.frameCount + "----" + constantForce.force + "--------m_Axe_Up1 " + m_Axe_Up1 + "m_Axe_Up2 " + m_Axe_Up2);
            }
            else if (Vector3.Normalize(constantForce.force) == -m_Axe_Up2)
            {
                Debug.Log(other.gameObject.name + "41-" + Time.frameCount + "-" + constantForce.force + "----------m_Axe_Up2 " + m_Axe_Up2 + "m_Axe_Up1 " + m_Axe_Up1);
                constantForce.force = rotation2Vers1 * constantForce.force;
                Debug.Log(other.gameObject.name + "42-" + Time.frameCount + "-" + constantForce.force + "----------m_Axe_Up2 " + m_Axe_Up2 + "m_Axe_Up1 " + m_Axe_Up1);
            }
        }
        Debug.Log(other.gameObject.name + "m_Axe_Up1 " + m_Axe_Up1 + "m_Axe_Up2 " + m_Axe_Up2);
    }
    private void OnDrawGizmos()
    {
        // Draws a unit cube at the trigger's position, ignoring its rotation and scale.
        Gizmos.DrawWireCube(transform.position, Vector3.one);
    }
}
