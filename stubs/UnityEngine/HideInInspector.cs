/* Stand-in for UnityEngine.HideInInspector: an editor hint with no effect here. */
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }
}
