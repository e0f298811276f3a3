// Stand-in for the UnityScript runtime (UnityScript.Lang) that the engine ships for scripts
// compiled from UnityScript: its dynamic Array and enumeration helpers.
using System.Collections;
using System.Collections.Generic;

namespace UnityScript.Lang
{
    public class Array : IEnumerable
    {
        readonly List<object> items = new List<object>();
        public void Add(object value) { items.Add(value); }
        public IEnumerator GetEnumerator() { return items.GetEnumerator(); }
    }

    public static class Extensions
    {
        public static int get_length(System.Array a) { return a.Length; }
    }

    public static class UnityRuntimeServices
    {
        public static IEnumerator GetEnumerator(object obj) { return ((IEnumerable)obj).GetEnumerator(); }
        /// Writes an enumerated value back; the engine's version does so for value types, which
        /// these loops do not enumerate.
        public static void Update(IEnumerator e, object newValue) { }
    }
}
