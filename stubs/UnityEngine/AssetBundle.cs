/* Stand-in for UnityEngine.AssetBundle: no bundle format exists here, so it holds nothing. */
using System;

namespace UnityEngine
{
    public sealed class AssetBundle : Object
    {
        public Object Load(string name, Type type)
        {
            return null;
        }

    }
}
