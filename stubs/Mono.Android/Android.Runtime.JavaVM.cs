// Stand-in for the Java side that Mono.Android's JNI surface reaches: the Java virtual machine, holding the
// classes of the Java libraries bundled into the app that stand in here (JavaLibraries: the Zebra SDK's
// Bluetooth connection, SGD and printer; AltBeacon's beacon manager, regions and identifiers). Classes, method
// ids, the objects of those classes and the strings handed across are kept by handle. A call on such an
// object or class runs its stand-in, its arguments read by the method's signature; a Java exception it throws
// comes out as the managed exception bound to its class. A call on anything else does nothing (JNIEnv). The
// Java side calls a managed peer back (a callback the app implements) by the Java method's name and signature,
// as the peer's [Register] attributes name them, as the natives Mono.Android registers do.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Android.Runtime
{
    /// <summary>
    /// An object on the Java side, of a class that stands in here.
    /// </summary>
    internal abstract class JavaObject
    {
        protected JavaObject(string className)
        {
            ClassName = className;
            Handle = JavaVM.Keep(this);
        }

        public string ClassName { get; }

        public IntPtr Handle { get; }

        /// <summary>
        /// Runs the method of the name and signature on this object: its result, or
        /// JavaVM.NotStoodIn where this stand-in has no such method.
        /// </summary>
        public virtual object Invoke(string method, string signature, object[] args) => JavaVM.NotStoodIn;
    }

    /// <summary>
    /// A java.util.ArrayList made on the Java side.
    /// </summary>
    internal sealed class JavaArrayList : JavaObject
    {
        public JavaArrayList(IEnumerable<object> items)
            : base("java/util/ArrayList")
        {
            Items = items.ToList();
        }

        public List<object> Items { get; }
    }

    /// <summary>
    /// A Java exception thrown on the Java side: its class and message.
    /// </summary>
    internal sealed class JavaThrowable : Exception
    {
        public JavaThrowable(string className, string message)
            : base(message)
        {
            ClassName = className;
        }

        public string ClassName { get; }
    }

    /// <summary>
    /// A class of a Java library that stands in here: its constructors (by signature) and static
    /// methods (by name and signature).
    /// </summary>
    internal sealed class JavaClass
    {
        public JavaClass(string name, Func<string, object[], JavaObject> construct = null, Func<string, string, object[], object> invokeStatic = null)
        {
            Name = name;
            Construct = construct;
            InvokeStatic = invokeStatic ?? ((method, signature, args) => JavaVM.NotStoodIn);
        }

        public string Name { get; }

        public Func<string, object[], JavaObject> Construct { get; }

        public Func<string, string, object[], object> InvokeStatic { get; }
    }

    internal static class JavaVM
    {
        /// <summary>
        /// The result of a call that no stand-in answers.
        /// </summary>
        public static readonly object NotStoodIn = new object();

        private static readonly Dictionary<string, JavaClass> Classes =
            JavaLibraries.Zebra().Concat(JavaLibraries.AltBeacon()).ToDictionary(c => c.Name);

        private static readonly Dictionary<string, IntPtr> ClassHandles = new Dictionary<string, IntPtr>();
        private static readonly Dictionary<IntPtr, string> ClassNames = new Dictionary<IntPtr, string>();
        private static readonly Dictionary<IntPtr, (string Name, string Signature)> Members = new Dictionary<IntPtr, (string, string)>();
        private static readonly Dictionary<IntPtr, object> Values = new Dictionary<IntPtr, object>();
        private static readonly Dictionary<string, Type> BoundTypes = new Dictionary<string, Type>();

        public static IntPtr FindClass(string name)
        {
            lock (Values)
            {
                if (!ClassHandles.TryGetValue(name, out var handle))
                {
                    handle = JniHandles.Next();
                    ClassHandles[name] = handle;
                    ClassNames[handle] = name;
                }

                return handle;
            }
        }

        public static string ClassName(IntPtr jclass)
        {
            lock (Values)
                return ClassNames.TryGetValue(jclass, out var name) ? name : null;
        }

        public static IntPtr MemberId(string name, string signature)
        {
            var id = JniHandles.Next();
            lock (Values)
                Members[id] = (name, signature);
            return id;
        }

        public static (string Name, string Signature) Member(IntPtr id)
        {
            lock (Values)
                return Members.TryGetValue(id, out var member) ? member : (null, null);
        }

        /// <summary>
        /// Keeps a Java-side object or string under a new handle.
        /// </summary>
        public static IntPtr Keep(object value)
        {
            var handle = JniHandles.Next();
            lock (Values)
                Values[handle] = value;
            return handle;
        }

        public static JavaObject Object(IntPtr handle)
        {
            lock (Values)
                return Values.TryGetValue(handle, out var value) ? value as JavaObject : null;
        }

        public static string GetString(IntPtr handle, JniHandleOwnership transfer)
        {
            lock (Values)
            {
                if (!Values.TryGetValue(handle, out var value) || !(value is string text))
                    return null;
                if (transfer == JniHandleOwnership.TransferLocalRef)
                    Values.Remove(handle);
                return text;
            }
        }

        /// <summary>
        /// A local reference deleted: a string handed across is gone; objects stay.
        /// </summary>
        public static void DeleteLocalRef(IntPtr handle)
        {
            lock (Values)
                if (Values.TryGetValue(handle, out var value) && value is string)
                    Values.Remove(handle);
        }

        /// <summary>
        /// The JNI types of a method signature's parameters and its return type.
        /// </summary>
        public static (List<string> Parameters, string Return) Parse(string signature)
        {
            var parameters = new List<string>();
            if (string.IsNullOrEmpty(signature) || signature[0] != '(')
                return (parameters, "V");
            var index = 1;
            while (signature[index] != ')')
            {
                var start = index;
                while (signature[index] == '[')
                    index++;
                index = signature[index] == 'L' ? signature.IndexOf(';', index) + 1 : index + 1;
                parameters.Add(signature.Substring(start, index - start));
            }

            return (parameters, signature.Substring(index + 1));
        }

        /// <summary>
        /// A new object of the class by its constructor of the signature; a plain handle where the
        /// class does not stand in here.
        /// </summary>
        public static IntPtr New(string className, string signature, long[] raw)
        {
            if (className == null || !Classes.TryGetValue(className, out var javaClass) || javaClass.Construct == null)
                return JniHandles.Next();
            return Run(() => javaClass.Construct(signature, Arguments(signature, raw)).Handle);
        }

        /// <summary>
        /// The method of the id called on the Java object of the handle.
        /// </summary>
        public static object Invoke(IntPtr jobject, IntPtr jmethod, long[] raw)
        {
            var target = Object(jobject);
            var (name, signature) = Member(jmethod);
            if (target == null || name == null)
                return NotStoodIn;
            return Run(() => target.Invoke(name, signature, Arguments(signature, raw)));
        }

        /// <summary>
        /// The method "name.signature" called on the Java object of the handle.
        /// </summary>
        public static object Invoke(IntPtr jobject, string encodedMember, long[] raw)
        {
            var target = Object(jobject);
            if (target == null)
                return NotStoodIn;
            var (name, signature) = Split(encodedMember);
            return Run(() => target.Invoke(name, signature, Arguments(signature, raw)));
        }

        /// <summary>
        /// The static method of the id called on the class.
        /// </summary>
        public static object InvokeStatic(string className, IntPtr jmethod, long[] raw)
        {
            var (name, signature) = Member(jmethod);
            return InvokeStatic(className, name, signature, raw);
        }

        public static object InvokeStatic(string className, string name, string signature, long[] raw)
        {
            if (className == null || name == null || !Classes.TryGetValue(className, out var javaClass))
                return NotStoodIn;
            return Run(() => javaClass.InvokeStatic(name, signature, Arguments(signature, raw)));
        }

        public static (string Name, string Signature) Split(string encodedMember)
        {
            var dot = encodedMember.IndexOf('.');
            return (encodedMember.Substring(0, dot), encodedMember.Substring(dot + 1));
        }

        /// <summary>
        /// A Java result as a handle: a string or a Java-side object kept, a managed peer's own.
        /// </summary>
        public static IntPtr ToHandle(object value)
        {
            switch (value)
            {
                case null:
                    return IntPtr.Zero;
                case string text:
                    return Keep(text);
                case JavaObject javaObject:
                    return javaObject.Handle;
                case IJavaObject peer:
                    return peer.Handle;
                default:
                    return JniHandles.Next();
            }
        }

        /// <summary>
        /// The Java object's toString, where it stands in here.
        /// </summary>
        public static string ToString(IntPtr handle) =>
            Object(handle)?.Invoke("toString", "()Ljava/lang/String;", new object[0]) as string;

        /// <summary>
        /// The message of a Java exception thrown here.
        /// </summary>
        public static string ThrowableMessage(IntPtr handle)
        {
            lock (Values)
                return Values.TryGetValue(handle, out var value) ? (value as JavaThrowable)?.Message : null;
        }

        /// <summary>
        /// Calls the Java method of the name and signature on a managed peer (a callback the app
        /// implements): the peer's method that [Register] names so, on the peer's class or one of its
        /// interfaces, with the Java arguments as managed values of its parameters' types.
        /// </summary>
        public static object CallBack(object peer, string name, string signature, params object[] args)
        {
            bool Named(MethodInfo m) => m.GetCustomAttribute<RegisterAttribute>(false) is RegisterAttribute r && r.Name == name && r.Signature == signature;
            var type = peer.GetType();
            var method = Enumerable.Repeat(type, 1).Concat(type.GetInterfaces())
                .SelectMany(t => t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                .FirstOrDefault(Named);
            if (method == null)
                throw new MissingMethodException(type.FullName, name);
            var parameters = method.GetParameters();
            return method.Invoke(peer, parameters.Select((p, i) => ToManaged(args[i], p.ParameterType)).ToArray());
        }

        private static object ToManaged(object value, Type type)
        {
            switch (value)
            {
                case JavaArrayList list when type.IsGenericType:
                    var element = type.GetGenericArguments()[0];
                    var items = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(element));
                    foreach (var item in list.Items)
                        items.Add(ToManaged(item, element));
                    return items;
                case JavaObject javaObject:
                    var peer = JniHandles.Peer(javaObject.Handle);
                    return type.IsInstanceOfType(peer) ? peer : JniHandles.CreatePeer(type, javaObject.Handle, JniHandleOwnership.DoNotTransfer);
                default:
                    return value;
            }
        }

        /// <summary>
        /// The arguments of a call as the Java side reads them by the signature: booleans, ints, longs
        /// and doubles; strings and Java-side objects by their handles, managed peers (callbacks,
        /// collections and streams handed in) as themselves.
        /// </summary>
        private static object[] Arguments(string signature, long[] raw)
        {
            var parameters = Parse(signature).Parameters;
            var args = new object[parameters.Count];
            for (var i = 0; i < args.Length && i < raw.Length; i++)
            {
                switch (parameters[i][0])
                {
                    case 'Z':
                        args[i] = raw[i] != 0;
                        break;
                    case 'J':
                        args[i] = raw[i];
                        break;
                    case 'F':
                    case 'D':
                        args[i] = BitConverter.Int64BitsToDouble(raw[i]);
                        break;
                    case 'L':
                    case '[':
                        args[i] = Resolve(new IntPtr(raw[i]));
                        break;
                    default:
                        args[i] = (int)raw[i];
                        break;
                }
            }

            return args;
        }

        private static object Resolve(IntPtr handle)
        {
            if (handle == IntPtr.Zero)
                return null;
            lock (Values)
                if (Values.TryGetValue(handle, out var value))
                    return value;
            return JniHandles.Peer(handle);
        }

        private static T Run<T>(Func<T> call)
        {
            try
            {
                return call();
            }
            catch (JavaThrowable thrown)
            {
                throw Managed(thrown);
            }
        }

        /// <summary>
        /// A Java exception as Mono.Android raises it: the managed type bound to its class (found by
        /// its [Register] name among the loaded assemblies) around its handle.
        /// </summary>
        private static Exception Managed(JavaThrowable thrown)
        {
            Type type;
            lock (BoundTypes)
            {
                if (!BoundTypes.TryGetValue(thrown.ClassName, out type))
                {
                    type = AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic)
                        .SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null).ToArray(); } })
                        .FirstOrDefault(t => typeof(Exception).IsAssignableFrom(t)
                                             && (Attribute.GetCustomAttribute(t, typeof(RegisterAttribute), false) as RegisterAttribute)?.Name == thrown.ClassName);
                    BoundTypes[thrown.ClassName] = type;
                }
            }

            if (type == null)
                return new Java.Lang.Exception(thrown.Message);
            return (Exception)Activator.CreateInstance(type, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null,
                new object[] { Keep(thrown), JniHandleOwnership.TransferLocalRef }, null);
        }
    }
}
