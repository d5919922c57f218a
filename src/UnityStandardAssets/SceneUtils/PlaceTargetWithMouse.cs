using UnityEngine;

namespace UnityStandardAssets.SceneUtils
{
    public class PlaceTargetWithMouse : MonoBehaviour
    {
        // Make this transform be placed where the mouse pointer
        // hits any collider. Then offset it by some distance away from the surface.

        public float surfaceOffset = 1.5f;
        public GameObject setTargetOn;

        void Update()
        {
            if (!Input.GetMouseButtonDown(0))
            {
                return;
            }

            RaycastHit hit;

            // The ray goes from the MainCamera-tagged camera through the cursor. On a miss,
            // nothing moves.
            if (!Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit))
            {
                return;
            }

            // The point is lifted along the surface normal. A floor hit at (0,0,0) with offset 1.5
            // gives (0,1.5,0).
            transform.position = hit.point + hit.normal * surfaceOffset;

            if (setTargetOn != null)
            {
                // SendMessage requires a receiver, so Unity logs an error if no SetTarget method
                // exists.
                setTargetOn.SendMessage("SetTarget", transform);
            }
        }
    }
}
