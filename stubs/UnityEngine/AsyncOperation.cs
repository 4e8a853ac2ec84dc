/* Stand-in for UnityEngine.AsyncOperation: a background operation; the ones made here are already done. */
namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get { return true; } }
    }
}
