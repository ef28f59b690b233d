// Stand-in for Unity's Android bridge (AndroidJavaObject, AndroidJavaClass, AndroidJavaProxy, AndroidJavaRunnable):
// no JNI; reflection onto C# classes declared under the Java names (package = namespace, '$' = nested class), found in
// the loaded assemblies or in assembly "Android" (stubs/Android).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace UnityEngine
{
    public delegate void AndroidJavaRunnable();

    public class AndroidJavaObject
    {
        internal readonly Type type;
        internal readonly object instance;   // null for a class

        public AndroidJavaObject(string className, params object[] args)
        {
            type = JavaBridge.FindType(className);
            instance = JavaBridge.Construct(type, args ?? new object[0]);
        }

        internal AndroidJavaObject(Type type, object instance) { this.type = type; this.instance = instance; }

        public void Call(string methodName, params object[] args) => JavaBridge.Call(type, instance, methodName, args);
        public ReturnType Call<ReturnType>(string methodName, params object[] args) =>
            JavaBridge.To<ReturnType>(JavaBridge.Call(type, instance, methodName, args));
        public void CallStatic(string methodName, params object[] args) => JavaBridge.Call(type, null, methodName, args);
        public ReturnType CallStatic<ReturnType>(string methodName, params object[] args) =>
            JavaBridge.To<ReturnType>(JavaBridge.Call(type, null, methodName, args));

        public FieldType Get<FieldType>(string fieldName) => JavaBridge.To<FieldType>(JavaBridge.Get(type, instance, fieldName));
        public void Set<FieldType>(string fieldName, FieldType val) => JavaBridge.Set(type, instance, fieldName, val);
        public FieldType GetStatic<FieldType>(string fieldName) => JavaBridge.To<FieldType>(JavaBridge.Get(type, null, fieldName));
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(JavaBridge.FindType(className), null) { }
    }

    // The Java side calls proxy.Invoke(name, args); that calls this class's own C# method of that name, as Unity does.
    public class AndroidJavaProxy
    {
        /// <summary>
        /// The interface name is ignored. Unity keeps it in the proxy's javaInterface.
        /// </summary>
        public AndroidJavaProxy(string javaInterface) { }

        public virtual AndroidJavaObject Invoke(string methodName, object[] args)
        {
            object r = JavaBridge.Call(GetType(), this, methodName, args);
            return r == null ? null : r as AndroidJavaObject ?? JavaBridge.Wrap(r);
        }
    }

    static class JavaBridge
    {
        const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

        // "a.b.C$D" -> C# type a.b.C+D
        internal static Type FindType(string javaName)
        {
            string name = javaName.Replace('/', '.').Replace('$', '+');
            lock (types)
            {
                if (types.TryGetValue(name, out var known)) return known;
                Type t = null;
                foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
                    if ((t = asm.GetType(name, false)) != null) break;
                if (t == null)
                {
                    try { t = Assembly.Load("Android").GetType(name, false); }
                    catch (Exception) { }
                }
                // Unity reports a missing class as an AndroidJavaException carrying
                // java.lang.ClassNotFoundException. Here it is a TypeLoadException with that text.
                if (t == null) throw new TypeLoadException("java.lang.ClassNotFoundException: " + javaName);
                return types[name] = t;
            }
        }

        internal static AndroidJavaObject Wrap(object o) => new AndroidJavaObject(o.GetType(), o);

        internal static object Construct(Type type, object[] args)
        {
            var ctor = (ConstructorInfo)Pick(type.GetConstructors(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance), args)
                ?? throw new MissingMethodException("java.lang.NoSuchMethodError: no constructor of " + type.FullName + " takes " + args.Length + " argument(s)");
            return ctor.Invoke(BindingFlags.DoNotWrapExceptions, null, Args(ctor, args), null);
        }

        internal static object Call(Type type, object target, string name, object[] args)
        {
            args ??= new object[0];
            var found = new List<MethodBase>();
            for (Type t = type; t != null; t = t.BaseType)
                foreach (var m in t.GetMethods(Any | (target == null ? BindingFlags.Static : BindingFlags.Instance)))
                    if (m.Name == name && !m.IsGenericMethodDefinition) found.Add(m);
            // As with a missing class, Unity would throw an AndroidJavaException here, not a
            // MissingMethodException.
            var method = Pick(found, args)
                ?? throw new MissingMethodException("java.lang.NoSuchMethodError: no method " + name + " with " + args.Length + " argument(s) in " + type.FullName);
            return method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, Args(method, args), null);
        }

        internal static object Get(Type type, object target, string name)
        {
            var flags = Any | (target == null ? BindingFlags.Static : BindingFlags.Instance);
            for (Type t = type; t != null; t = t.BaseType)
            {
                var f = t.GetField(name, flags);
                if (f != null) return f.GetValue(target);
                var p = t.GetProperty(name, flags);
                // Unity's Get reads only Java fields. Here a C# property of that name without
                // index parameters also counts, and Set likewise falls back to any writable
                // property.
                if (p != null && p.GetIndexParameters().Length == 0) return p.GetValue(target);
            }
            throw new MissingFieldException("java.lang.NoSuchFieldError: no field " + name + " in " + type.FullName);
        }

        internal static void Set(Type type, object target, string name, object value)
        {
            var flags = Any | (target == null ? BindingFlags.Static : BindingFlags.Instance);
            for (Type t = type; t != null; t = t.BaseType)
            {
                var f = t.GetField(name, flags);
                if (f != null) { f.SetValue(target, Arg(value, f.FieldType)); return; }
                var p = t.GetProperty(name, flags);
                if (p != null && p.CanWrite) { p.SetValue(target, Arg(value, p.PropertyType)); return; }
            }
            throw new MissingFieldException("java.lang.NoSuchFieldError: no field " + name + " in " + type.FullName);
        }

        // Result -> T: AndroidJavaObject wraps C# objects; numbers and bools convert.
        internal static T To<T>(object r)
        {
            if (r == null) return default;
            if (r is T t) return t;
            if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)Wrap(r);
            if (r is AndroidJavaObject j) return To<T>(j.instance);
            if (typeof(T) == typeof(string)) return (T)(object)r.ToString();
            return (T)Convert.ChangeType(r, typeof(T), CultureInfo.InvariantCulture);
        }

        // Overload by argument count, then by how well the arguments fit (exact type > assignable > convertible).
        static MethodBase Pick(IEnumerable<MethodBase> candidates, object[] args)
        {
            // Unity finds the Java method through JNI by a signature built from the argument
            // types. Here the overload with the best fit score wins, so an argument may be
            // converted to another primitive type or to a string.
            MethodBase best = null; int bestScore = -1;
            foreach (var m in candidates)
            {
                var ps = m.GetParameters();
                if (ps.Length != args.Length) continue;
                int score = 0;
                for (int i = 0; i < ps.Length && score >= 0; i++)
                {
                    int s = Fit(args[i], ps[i].ParameterType);
                    score = s < 0 ? -1 : score + s;
                }
                if (score > bestScore) { best = m; bestScore = score; }
            }
            return best;
        }

        static int Fit(object a, Type p)
        {
            if (a is AndroidJavaObject j && !p.IsInstanceOfType(a)) a = j.instance;
            if (a == null) return !p.IsValueType || Nullable.GetUnderlyingType(p) != null ? 1 : -1;
            if (a.GetType() == p) return 3;
            if (p.IsInstanceOfType(a)) return 2;
            if (p == typeof(AndroidJavaObject)) return 1;
            if (a is Delegate && typeof(Delegate).IsAssignableFrom(p)) return 1;
            if (a is IConvertible && (p.IsPrimitive || p == typeof(string))) return 1;
            return -1;
        }

        static object[] Args(MethodBase m, object[] args)
        {
            var ps = m.GetParameters();
            var r = new object[args.Length];
            for (int i = 0; i < args.Length; i++) r[i] = Arg(args[i], ps[i].ParameterType);
            return r;
        }

        // AndroidJavaObject -> its C# object (unless the parameter takes the wrapper); a C# object -> AndroidJavaObject
        // when the parameter takes one; proxies and runnables pass as they are.
        static object Arg(object a, Type p)
        {
            if (a is AndroidJavaObject j && !p.IsInstanceOfType(a)) a = j.instance;
            if (a == null || p.IsInstanceOfType(a)) return a;
            if (p == typeof(AndroidJavaObject)) return Wrap(a);
            if (a is Delegate d && typeof(Delegate).IsAssignableFrom(p)) return Delegate.CreateDelegate(p, d.Target, d.Method);
            return Convert.ChangeType(a, p, CultureInfo.InvariantCulture);
        }
    }
}
