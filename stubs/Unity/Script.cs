// Stand-in for the UnityScript / Boo runtime (UnityScript.Lang.Array,
// Boo.Lang.Runtime.RuntimeServices) and for TextMesh Pro's TextMeshPro: only what the game's
// scripts call. Not Unity's own libraries.
using System;
using System.Collections;

namespace Boo.Lang
{
    internal static class Namespace { }
}

namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        /// <summary>
        /// Returns the value unconverted, unlike Boo's runtime, which converts it to toType.
        /// </summary>
        public static object Coerce(object value, Type toType) => value;
        public static bool EqualityOperator(object a, object b)
        {
            if (a == null || b == null) return a == b;
            if (a is IConvertible && b is IConvertible && !(a is string) && !(b is string))
                return Convert.ToDouble(a) == Convert.ToDouble(b);
            return a.Equals(b);
        }
    }
}

namespace UnityScript.Lang
{
    public class Array : CollectionBase
    {
        public Array() { }
        public int length => Count;
        public object this[int index] { get => List[index]; set => List[index] = value; }
        public void Add(object o) => List.Add(o);
        public int Push(object o) { List.Add(o); return Count; }
    }
}

namespace TMPro
{
    public class TextMeshPro : UnityEngine.Component
    {
        public string text = "";
    }
}
