/*
 * Pools prefab instances by resource path. Get takes a pooled instance or instantiates the prefab
 * from Resources; Reclaim deactivates an instance and pools it, after a delay if one is given;
 * Clean destroys the pooled instances.
 */
using System.Collections;
using System.Collections.Generic;
using Core.Managers;
using UnityEngine;

namespace Core.Asset
{
    /// <summary>
    /// A single instance, created on first use, keeps one stack of idle instances for each resource
    /// path. The getters pop from that stack or instantiate the prefab, and ReclaimAsset pushes
    /// back onto it, so an instance should be reclaimed under the path it was fetched with.
    /// GetInvisibleAsset hands instances out inactive, so a caller can place one before showing it;
    /// GetAsset activates it straight away.
    /// </summary>
    public class AssetPrefabFactory
    {
        private static AssetPrefabFactory _instance;

        public static AssetPrefabFactory Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new AssetPrefabFactory();
                }
                return _instance;
            }
        }

        private Dictionary<string, Stack<GameObject>> _pool = new Dictionary<string, Stack<GameObject>>();

        public GameObject GetAsset(string path)
        {
            GameObject go = GetInvisibleAsset(path);
            if (go != null)
            {
                go.SetActive(true);
            }
            return go;
        }

        public GameObject GetInvisibleAsset(string path)
        {
            Stack<GameObject> stack;
            if (_pool.TryGetValue(path, out stack))
            {
                // Popped entries that are dead are dropped from the stack; if every entry is dead,
                // the loop ends and a fresh instance is made.
                while (stack.Count > 0)
                {
                    GameObject pooled = stack.Pop();
                    // Instances left in an unloaded scene are gone.
                    if (pooled != null)
                    {
                        return pooled;
                    }
                }
            }

            GameObject prefab = Resources.Load<GameObject>(path);
            // A missing prefab gives null, and GetAsset passes that null on without activating
            // anything.
            if (prefab == null)
            {
                Debug.Log("AssetPrefabFactory: no prefab at " + path);
                return null;
            }
            GameObject go = (GameObject)Object.Instantiate(prefab);
            // New instances start inactive, the same state pooled ones are in, so both paths
            // return alike.
            go.SetActive(false);
            return go;
        }

        public void ReclaimAsset(string path, GameObject go, float delay = 0)
        {
            // A delay defers the whole reclaim, deactivation included, so the object stays visible
            // until then. The wait runs on CoroutineManager's host, so CoroutineManager.Init must
            // have been called first.
            if (delay > 0)
            {
                CoroutineManager.StartCoroutine(ReclaimLater(path, go, delay));
                return;
            }
            go.SetActive(false);
            Stack<GameObject> stack;
            if (!_pool.TryGetValue(path, out stack))
            {
                stack = new Stack<GameObject>();
                _pool.Add(path, stack);
            }
            // Reclaiming the same instance twice would otherwise push it twice, and two later
            // callers would get one object.
            if (!stack.Contains(go))
            {
                stack.Push(go);
            }
        }

        private IEnumerator ReclaimLater(string path, GameObject go, float delay)
        {
            yield return new WaitForSeconds(delay);
            // An object destroyed during the wait is not pooled.
            if (go != null)
            {
                ReclaimAsset(path, go);
            }
        }

        public void Clean()
        {
            foreach (Stack<GameObject> stack in _pool.Values)
            {
                foreach (GameObject go in stack)
                {
                    if (go != null)
                    {
                        Object.Destroy(go);
                    }
                }
            }
            // Delayed reclaims still pending after Clean recreate their stacks when they finish.
            _pool.Clear();
        }
    }
}
