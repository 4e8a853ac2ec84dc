/* Stand-in for UnityEngine.Coroutine: a running coroutine; Engine resumes it when what it waits on is ready. */
using System.Collections;

namespace UnityEngine
{
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour _owner;
        internal readonly IEnumerator _routine;
        internal bool _done;
        internal object _wait;
        internal int _frame;
        internal float _until;
        internal Coroutine _child;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            _owner = owner;
            _routine = routine;
        }
    }
}
