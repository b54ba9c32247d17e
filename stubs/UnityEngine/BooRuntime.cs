// Stand-in for the Boo runtime and UnityScript's runtime: generator base class and late-bound helpers.
using System;
using System.Collections;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace Boo.Lang
{
    public abstract class AbstractGeneratorEnumerator : IEnumerator, IEnumerable
    {
        protected int _state;
        protected object _current;

        public object Current => _current;
        public abstract bool MoveNext();
        public virtual void Reset() { throw new NotSupportedException(); }
        public IEnumerator GetEnumerator() => this;

        protected bool Yield(int state, object value)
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
        public static float UnboxSingle(object o) => Convert.ToSingle(o);
    }
}

namespace UnityScript.Lang
{
    public static class UnityRuntimeServices
    {
        public static object Invoke(object target, string name, object[] args, Type scriptBaseType)
        {
            if (target == null) throw new ArgumentNullException(nameof(target));
            args = args ?? new object[0];
            Type type = target as Type;
            BindingFlags flags = BindingFlags.Public | BindingFlags.InvokeMethod | BindingFlags.FlattenHierarchy;
            object instance = null;
            if (type != null) flags |= BindingFlags.Static;
            else { type = target.GetType(); instance = target; flags |= BindingFlags.Instance; }
            try
            {
                // The default binder picks the overload that fits the runtime types of args.
                return type.InvokeMember(name, flags, null, instance, args);
            }
            catch (TargetInvocationException e) when (e.InnerException != null)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        public static object ImplicitCast(object value, Type type)
        {
            if (value == null) return null;
            if (type.IsInstanceOfType(value)) return value;
            return Convert.ChangeType(value, type);
        }
    }
}
