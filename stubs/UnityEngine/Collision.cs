/* Stand-in for UnityEngine.Collision: the contact that Rigidbody hands to OnCollisionEnter; its details are
   not filled, as no caller reads them. */
namespace UnityEngine
{
    public class Collision
    {
    }
}
