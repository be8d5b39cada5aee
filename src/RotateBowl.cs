/*
 * Spins this object while the left mouse button drags it, and eases it back to its start rotation
 * otherwise. A press arms rotation only if a raycast from the cursor hits this transform, and each
 * frame's cursor movement then sets the spin.
 */
using UnityEngine;

public class RotateBowl : MonoBehaviour
{
    Quaternion startRotation;
    Vector3 mousePositionLast;
    bool rotate= false;
    
    void Start()
    {
        startRotation= transform.rotation;
    }
    
    
    void Update()
    {
        Ray ray= Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit[] hits = Physics.RaycastAll(ray, 10000);

        if (Input.GetMouseButtonDown(0))
        {
            foreach(RaycastHit hit in hits)
            {
                if (hit.transform== transform)
                {
                    Debug.LogError("hit! " + hit.transform.gameObject.name);
                    rotate = true;
                }
            }
            mousePositionLast= Input.mousePosition;
        }

       

        if (Input.GetMouseButton(0) && rotate)
        {
            Vector3 pos= Input.mousePosition;
            Vector3 diff= mousePositionLast- pos;

            // Horizontal drag turns about Z and vertical drag about X; moving 10 pixels right
            // gives -80 times deltaTime degrees about Z.
            Vector3 rot= new Vector3(-diff.y, 0, diff.x);
            
            transform.Rotate(rot * 8 * Time.deltaTime);
        }

        mousePositionLast = Input.mousePosition;

        if (Input.GetMouseButtonUp (0))
        {
            rotate= false;
        }

        if (!rotate)
        {
            transform.rotation= Quaternion.Lerp(transform.rotation, startRotation, 10 * Time.deltaTime);
        }
    }
}
