/* Stand-in for UnityEngine.Collision: contact details; no contacts happen here. */
namespace UnityEngine
{
    public class Collision
    {
    }
}
