/*
 * Casts a ray through every collider along its path and returns the first hit whose object has the
 * given tag.
 */
using UnityEngine;

public class Tools : MonoBehaviour
{
    public static RaycastHit GetRaycastHit(Ray pray,string ptag)
    {
        RaycastHit[] hits = Physics.RaycastAll(pray, Camera.main.farClipPlane);
        Debug.DrawRay(pray.origin,pray.direction,Color.white);
        // Hits are checked in the order RaycastAll returns them, which is not sorted by distance.
        // If nothing matches, a default RaycastHit with no collider is returned.
        for (int i = 0;i < hits.Length;i++)
        {
            RaycastHit hit = hits[i];
            if (hit.transform.tag == ptag)
            {
                Debug.DrawLine(pray.origin,hit.point,Color.green);
                return hit;
            }
        }
        return new RaycastHit();
    }
}
