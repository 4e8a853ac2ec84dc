/* Stands in for NGUI's UICamera: there is no UI to hit here, so Raycast finds nothing. */
using UnityEngine;

public class UICamera : MonoBehaviour
{
    public static RaycastHit lastHit;

    public static bool Raycast(Vector3 inPos, out RaycastHit hit)
    {
        hit = new RaycastHit();
        return false;
    }
}
