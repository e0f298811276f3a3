// Stand-in for the Boo runtime (Boo.Lang, Boo.Lang.Runtime) that the engine ships for scripts
// compiled from UnityScript/Boo: generator base classes and a few runtime services.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Boo.Lang
{
    public abstract class GenericGenerator<T> : IEnumerable<T>
    {
        public abstract IEnumerator<T> GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public abstract class GenericGeneratorEnumerator<T> : IEnumerator<T>
    {
        protected T _current;
        protected int _state;

        public abstract bool MoveNext();
        public T Current { get { return _current; } }
        object IEnumerator.Current { get { return _current; } }
        public void Reset() { throw new NotSupportedException(); }
        public void Dispose() { }

        protected bool Yield(int state, T value)
        {
            _state = state;
            _current = value;
            return true;
        }
    }
}

namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        public static bool op_Equality(object lhs, object rhs) { return Equals(lhs, rhs); }
        public static string op_Addition(string lhs, object rhs) { return lhs + rhs; }
        public static object Coerce(object value, Type toType)
        {
            if (value == null || toType.IsInstanceOfType(value)) return value;
            return Convert.ChangeType(value, toType);
        }
    }
}
