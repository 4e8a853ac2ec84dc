/*
 * Runs coroutines for code that is not a MonoBehaviour, on the host given at start (ManagerMain,
 * which is kept across scene loads).
 */
using System.Collections;
using UnityEngine;

namespace Core.Managers
{
    public static class CoroutineManager
    {
        private static MonoBehaviour _host;

        public static void Init(MonoBehaviour host)
        {
            _host = host;
        }

        public static Coroutine StartCoroutine(IEnumerator routine)
        {
            return _host.StartCoroutine(routine);
        }
    }
}
