// Stand-in for Mono.Android's Android.Runtime namespace: the JNI surface that the generated bindings
// (001, 002) and the Android parts call. Headless: the Java VM holds only the Java library classes that
// stand in here (JavaVM). A handle is a number from a counter; a class, method or field id is such a handle
// too. A JNI call on an object or class that stands in runs there; any other does nothing: one that gives a
// Java object gives a new handle, which GetObject wraps in a new peer as Mono.Android wraps a Java object it
// has not seen; strings and arrays come back null, numbers zero, booleans false. Strings handed across keep
// their text. Peers are kept by handle, so GetObject finds a managed peer again.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;

namespace Android.Runtime
{
    public enum JniHandleOwnership
    {
        DoNotTransfer = 0,
        TransferLocalRef = 1,
        TransferGlobalRef = 2,
    }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface | AttributeTargets.Method | AttributeTargets.Constructor
        | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Enum | AttributeTargets.Struct, AllowMultiple = false)]
    public sealed class RegisterAttribute : Attribute
    {
        public RegisterAttribute(string name)
        {
            Name = name;
        }

        public RegisterAttribute(string name, string signature, string connector)
            : this(name)
        {
            Signature = signature;
            Connector = connector;
        }

        public string Name { get; }

        public string Signature { get; set; }

        public string Connector { get; set; }

        public bool DoNotGenerateAcw { get; set; }

        public int ApiSince { get; set; }
    }

    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
    public sealed class GeneratedEnumAttribute : Attribute
    {
    }

    public interface IJavaObject : IDisposable
    {
        IntPtr Handle { get; }
    }

    /// <summary>
    /// The handle counter and the table of managed peers by handle.
    /// </summary>
    internal static class JniHandles
    {
        private static long _last;
        private static readonly Dictionary<IntPtr, WeakReference> Peers = new Dictionary<IntPtr, WeakReference>();

        public static IntPtr Next()
        {
            return new IntPtr(Interlocked.Increment(ref _last));
        }

        public static void Register(IntPtr handle, object peer)
        {
            if (handle == IntPtr.Zero)
                return;
            lock (Peers)
                Peers[handle] = new WeakReference(peer);
        }

        public static void Unregister(IntPtr handle)
        {
            lock (Peers)
                Peers.Remove(handle);
        }

        public static object Peer(IntPtr handle)
        {
            lock (Peers)
                return Peers.TryGetValue(handle, out var peer) ? peer.Target : null;
        }

        /// <summary>
        /// A new peer of the type, or of its Invoker for an interface or abstract class, around a
        /// handle; null when an interface or abstract class has no Invoker.
        /// </summary>
        public static object CreatePeer(Type type, IntPtr handle, JniHandleOwnership transfer)
        {
            if (type.IsInterface || type.IsAbstract)
                type = type.Assembly.GetType(type.FullName + "Invoker");
            if (type == null)
                return null;
            return Activator.CreateInstance(type, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic,
                null, new object[] { handle, transfer }, null);
        }
    }

    public struct JValue
    {
        public static JValue Zero = new JValue(IntPtr.Zero);

        private readonly long _value;

        public JValue(bool value) { _value = value ? 1 : 0; }
        public JValue(sbyte value) { _value = value; }
        public JValue(char value) { _value = value; }
        public JValue(short value) { _value = value; }
        public JValue(int value) { _value = value; }
        public JValue(long value) { _value = value; }
        /// <summary>
        /// A float is kept as the bits of a double in one 64-bit value, unlike Mono.Android's
        /// JValue, a union that keeps a float in its own four-byte field.
        /// </summary>
        public JValue(float value) { _value = BitConverter.DoubleToInt64Bits(value); }
        public JValue(double value) { _value = BitConverter.DoubleToInt64Bits(value); }
        public JValue(IntPtr value) { _value = value.ToInt64(); }
        public JValue(IJavaObject value) { _value = value == null ? 0 : value.Handle.ToInt64(); }

        internal long Value => _value;
    }

    /// <summary>
    /// The JNI calls. A call on an object or a class of a Java library that stands in here (JavaVM)
    /// runs there; any other gives the default: a new handle where a Java object is given, null, zero or
    /// false otherwise. Class, method and field lookups give handles; writes and reference releases do
    /// nothing, but a string handed across is gone once its local reference is deleted.
    /// </summary>
    public static unsafe partial class JNIEnv
    {
        /// <summary>
        /// Any class name gives a handle, the same one each time for that name, unlike
        /// Mono.Android, which throws for a class the Java VM cannot find.
        /// </summary>
        public static IntPtr FindClass(string classname)
        {
            return JavaVM.FindClass(classname);
        }

        public static IntPtr FindClass(string classname, ref IntPtr cachedJniClassHandle)
        {
            if (cachedJniClassHandle == IntPtr.Zero)
                cachedJniClassHandle = FindClass(classname);
            return cachedJniClassHandle;
        }

        /// <summary>
        /// Each call gives a fresh id whatever the class, and an unknown name or signature never
        /// fails, unlike Mono.Android, which looks the member up on the class and throws when it is
        /// missing.
        /// </summary>
        public static IntPtr GetMethodID(IntPtr kls, string name, string signature) => JavaVM.MemberId(name, signature);
        public static IntPtr GetStaticMethodID(IntPtr kls, string name, string signature) => JavaVM.MemberId(name, signature);
        public static IntPtr GetFieldID(IntPtr kls, string name, string signature) => JniHandles.Next();
        public static IntPtr GetStaticFieldID(IntPtr kls, string name, string signature) => JniHandles.Next();

        public static IntPtr GetObjectClass(IntPtr jobject) => JavaVM.Object(jobject) is JavaObject javaObject ? FindClass(javaObject.ClassName) : JniHandles.Next();
        /// <summary>
        /// Always true, whatever the object and class, unlike Mono.Android, which asks the Java VM
        /// whether the object is an instance of the class.
        /// </summary>
        public static bool IsInstanceOf(IntPtr obj, IntPtr clazz) => true;
        /// <summary>
        /// An object that does not stand in here gives "java.lang.Object" rather than the name of
        /// its own Java class, as Mono.Android would give.
        /// </summary>
        public static string GetClassNameFromInstance(IntPtr jobject) => JavaVM.Object(jobject)?.ClassName.Replace('/', '.') ?? "java.lang.Object";

        public static string GetJniName(Type type)
        {
            var register = (RegisterAttribute)Attribute.GetCustomAttribute(type, typeof(RegisterAttribute), false);
            return register?.Name ?? type.FullName.Replace('.', '/');
        }

        /// <summary>
        /// Gives back the same handle, and the delete below does nothing, unlike Mono.Android,
        /// where a global reference is a new reference that keeps the Java object alive until it is
        /// deleted.
        /// </summary>
        public static IntPtr NewGlobalRef(IntPtr jobject) => jobject;
        public static void DeleteGlobalRef(IntPtr jobject) { }
        public static void DeleteLocalRef(IntPtr jobject) => JavaVM.DeleteLocalRef(jobject);

        public static IntPtr ToLocalJniHandle(IJavaObject value) => value == null ? IntPtr.Zero : value.Handle;

        // Creating a Java object gives it a new handle, made by its class where that stands in here.
        public static IntPtr StartCreateInstance(IntPtr jclass, IntPtr constructorId, params JValue[] constructorParameters) =>
            JavaVM.New(JavaVM.ClassName(jclass), JavaVM.Member(constructorId).Signature, Raw(constructorParameters));
        public static IntPtr StartCreateInstance(IntPtr jclass, IntPtr constructorId, JValue* constructorParameters) =>
            JavaVM.New(JavaVM.ClassName(jclass), JavaVM.Member(constructorId).Signature, Raw(constructorParameters, JavaVM.Member(constructorId).Signature));
        public static IntPtr StartCreateInstance(Type type, string jniCtorSignature, params JValue[] constructorParameters) =>
            JavaVM.New(GetJniName(type), jniCtorSignature, Raw(constructorParameters));
        public static IntPtr StartCreateInstance(Type type, string jniCtorSignature, JValue* constructorParameters) =>
            JavaVM.New(GetJniName(type), jniCtorSignature, Raw(constructorParameters, jniCtorSignature));
        public static void FinishCreateInstance(IntPtr instance, IntPtr jclass, IntPtr constructorId, params JValue[] constructorParameters) { }
        public static void FinishCreateInstance(IntPtr instance, IntPtr jclass, IntPtr constructorId, JValue* constructorParameters) { }
        public static void FinishCreateInstance(IntPtr instance, string jniCtorSignature, params JValue[] constructorParameters) { }
        public static void FinishCreateInstance(IntPtr instance, string jniCtorSignature, JValue* constructorParameters) { }

        public static IntPtr NewString(string text) => text == null ? IntPtr.Zero : JavaVM.Keep(text);
        public static string GetString(IntPtr value, JniHandleOwnership transfer) => JavaVM.GetString(value, transfer);

        /// <summary>
        /// No Java array is made or read: NewArray gives a zero handle, GetArray null and CopyArray
        /// copies nothing, unlike Mono.Android, which moves the elements across.
        /// </summary>
        public static IntPtr NewArray<T>(T[] array) => IntPtr.Zero;
        public static Array GetArray(IntPtr array_ptr, JniHandleOwnership transfer, Type element_type) => null;
        public static T[] GetArray<T>(IntPtr array_ptr) => null;
        public static void CopyArray<T>(IntPtr src, T[] dest) { }
        public static void CopyArray<T>(T[] src, IntPtr dest) { }

        public static void CallVoidMethod(IntPtr jobject, IntPtr jmethod, params JValue[] parms) => Call(jobject, jmethod, Raw(parms));
        public static void CallVoidMethod(IntPtr jobject, IntPtr jmethod, JValue* parms) => Call(jobject, jmethod, Raw(parms, jmethod));
        public static bool CallBooleanMethod(IntPtr jobject, IntPtr jmethod, params JValue[] parms) => AsBool(Call(jobject, jmethod, Raw(parms)));
        public static bool CallBooleanMethod(IntPtr jobject, IntPtr jmethod, JValue* parms) => AsBool(Call(jobject, jmethod, Raw(parms, jmethod)));
        public static int CallIntMethod(IntPtr jobject, IntPtr jmethod, params JValue[] parms) => AsInt(Call(jobject, jmethod, Raw(parms)));
        public static int CallIntMethod(IntPtr jobject, IntPtr jmethod, JValue* parms) => AsInt(Call(jobject, jmethod, Raw(parms, jmethod)));
        public static long CallLongMethod(IntPtr jobject, IntPtr jmethod, params JValue[] parms) => AsLong(Call(jobject, jmethod, Raw(parms)));
        public static long CallLongMethod(IntPtr jobject, IntPtr jmethod, JValue* parms) => AsLong(Call(jobject, jmethod, Raw(parms, jmethod)));
        public static IntPtr CallObjectMethod(IntPtr jobject, IntPtr jmethod, params JValue[] parms) => AsHandle(Call(jobject, jmethod, Raw(parms)));
        public static IntPtr CallObjectMethod(IntPtr jobject, IntPtr jmethod, JValue* parms) => AsHandle(Call(jobject, jmethod, Raw(parms, jmethod)));

        public static void CallNonvirtualVoidMethod(IntPtr jobject, IntPtr jclass, IntPtr jmethod, params JValue[] parms) => Call(jobject, jmethod, Raw(parms));
        public static void CallNonvirtualVoidMethod(IntPtr jobject, IntPtr jclass, IntPtr jmethod, JValue* parms) => Call(jobject, jmethod, Raw(parms, jmethod));
        public static bool CallNonvirtualBooleanMethod(IntPtr jobject, IntPtr jclass, IntPtr jmethod, params JValue[] parms) => AsBool(Call(jobject, jmethod, Raw(parms)));
        public static bool CallNonvirtualBooleanMethod(IntPtr jobject, IntPtr jclass, IntPtr jmethod, JValue* parms) => AsBool(Call(jobject, jmethod, Raw(parms, jmethod)));
        public static int CallNonvirtualIntMethod(IntPtr jobject, IntPtr jclass, IntPtr jmethod, params JValue[] parms) => AsInt(Call(jobject, jmethod, Raw(parms)));
        public static int CallNonvirtualIntMethod(IntPtr jobject, IntPtr jclass, IntPtr jmethod, JValue* parms) => AsInt(Call(jobject, jmethod, Raw(parms, jmethod)));
        public static long CallNonvirtualLongMethod(IntPtr jobject, IntPtr jclass, IntPtr jmethod, params JValue[] parms) => AsLong(Call(jobject, jmethod, Raw(parms)));
        public static long CallNonvirtualLongMethod(IntPtr jobject, IntPtr jclass, IntPtr jmethod, JValue* parms) => AsLong(Call(jobject, jmethod, Raw(parms, jmethod)));
        public static IntPtr CallNonvirtualObjectMethod(IntPtr jobject, IntPtr jclass, IntPtr jmethod, params JValue[] parms) => AsHandle(Call(jobject, jmethod, Raw(parms)));
        public static IntPtr CallNonvirtualObjectMethod(IntPtr jobject, IntPtr jclass, IntPtr jmethod, JValue* parms) => AsHandle(Call(jobject, jmethod, Raw(parms, jmethod)));

        public static void CallStaticVoidMethod(IntPtr jclass, IntPtr jmethod, params JValue[] parms) => CallStatic(jclass, jmethod, Raw(parms));
        public static void CallStaticVoidMethod(IntPtr jclass, IntPtr jmethod, JValue* parms) => CallStatic(jclass, jmethod, Raw(parms, jmethod));
        public static bool CallStaticBooleanMethod(IntPtr jclass, IntPtr jmethod, params JValue[] parms) => AsBool(CallStatic(jclass, jmethod, Raw(parms)));
        public static bool CallStaticBooleanMethod(IntPtr jclass, IntPtr jmethod, JValue* parms) => AsBool(CallStatic(jclass, jmethod, Raw(parms, jmethod)));
        public static char CallStaticCharMethod(IntPtr jclass, IntPtr jmethod, params JValue[] parms) => (char)AsInt(CallStatic(jclass, jmethod, Raw(parms)));
        public static char CallStaticCharMethod(IntPtr jclass, IntPtr jmethod, JValue* parms) => (char)AsInt(CallStatic(jclass, jmethod, Raw(parms, jmethod)));
        public static int CallStaticIntMethod(IntPtr jclass, IntPtr jmethod, params JValue[] parms) => AsInt(CallStatic(jclass, jmethod, Raw(parms)));
        public static int CallStaticIntMethod(IntPtr jclass, IntPtr jmethod, JValue* parms) => AsInt(CallStatic(jclass, jmethod, Raw(parms, jmethod)));
        public static long CallStaticLongMethod(IntPtr jclass, IntPtr jmethod, params JValue[] parms) => AsLong(CallStatic(jclass, jmethod, Raw(parms)));
        public static long CallStaticLongMethod(IntPtr jclass, IntPtr jmethod, JValue* parms) => AsLong(CallStatic(jclass, jmethod, Raw(parms, jmethod)));
        public static IntPtr CallStaticObjectMethod(IntPtr jclass, IntPtr jmethod, params JValue[] parms) => AsHandle(CallStatic(jclass, jmethod, Raw(parms)));
        public static IntPtr CallStaticObjectMethod(IntPtr jclass, IntPtr jmethod, JValue* parms) => AsHandle(CallStatic(jclass, jmethod, Raw(parms, jmethod)));

        /// <summary>
        /// Field reads give false, zero or a new handle, and the writes below store nothing, unlike
        /// Mono.Android, which reads and writes the Java object's fields.
        /// </summary>
        public static bool GetBooleanField(IntPtr jobject, IntPtr jfieldID) => false;
        public static int GetIntField(IntPtr jobject, IntPtr jfieldID) => 0;
        public static long GetLongField(IntPtr jobject, IntPtr jfieldID) => 0;
        public static IntPtr GetObjectField(IntPtr jobject, IntPtr jfieldID) => JniHandles.Next();
        public static IntPtr GetStaticObjectField(IntPtr jclass, IntPtr jfieldID) => JniHandles.Next();

        public static void SetField(IntPtr jobject, IntPtr jfieldID, bool val) { }
        public static void SetField(IntPtr jobject, IntPtr jfieldID, int val) { }
        public static void SetField(IntPtr jobject, IntPtr jfieldID, long val) { }
        public static void SetField(IntPtr jobject, IntPtr jfieldID, IntPtr val) { }
        public static void SetStaticField(IntPtr jclass, IntPtr jfieldID, IntPtr val) { }

        private static object Call(IntPtr jobject, IntPtr jmethod, long[] args) => JavaVM.Invoke(jobject, jmethod, args);

        private static object CallStatic(IntPtr jclass, IntPtr jmethod, long[] args) => JavaVM.InvokeStatic(JavaVM.ClassName(jclass), jmethod, args);

        private static bool AsBool(object result) => result != JavaVM.NotStoodIn && result is bool value && value;

        private static int AsInt(object result) => result == JavaVM.NotStoodIn || result == null ? 0 : Convert.ToInt32(result);

        private static long AsLong(object result) => result == JavaVM.NotStoodIn || result == null ? 0 : Convert.ToInt64(result);

        private static IntPtr AsHandle(object result) => result == JavaVM.NotStoodIn ? JniHandles.Next() : JavaVM.ToHandle(result);

        private static long[] Raw(JValue[] parms) => parms == null ? new long[0] : Array.ConvertAll(parms, p => p.Value);

        private static long[] Raw(JValue* parms, IntPtr jmethod) => Raw(parms, JavaVM.Member(jmethod).Signature);

        private static long[] Raw(JValue* parms, string signature)
        {
            var raw = new long[parms == null ? 0 : JavaVM.Parse(signature).Parameters.Count];
            for (var i = 0; i < raw.Length; i++)
                raw[i] = parms[i].Value;
            return raw;
        }
    }

    public static class JNINativeWrapper
    {
        /// <summary>
        /// Gives back the same delegate, unlike Mono.Android, which wraps it so that an exception
        /// thrown in it goes to the unhandled-exception handling and does not cross into Java.
        /// </summary>
        public static Delegate CreateDelegate(Delegate dlg) => dlg;
    }

    /// <summary>
    /// A java.util.List: here a managed list that has a handle.
    /// </summary>
    public partial class JavaList<T> : Java.Lang.Object, IList<T>
    {
        private readonly List<T> _items;

        public JavaList()
        {
            _items = new List<T>();
        }

        public JavaList(IEnumerable<T> items)
        {
            _items = new List<T>(items);
        }

        public JavaList(IntPtr handle, JniHandleOwnership transfer)
            : base(handle, transfer)
        {
            // A list wrapped around a handle starts empty and holds only what is added through
            // this peer, unlike Mono.Android, whose JavaList reads and writes the Java list behind
            // the handle.
            _items = new List<T>();
        }

        public static IList<T> FromJniHandle(IntPtr handle, JniHandleOwnership transfer)
        {
            if (handle == IntPtr.Zero)
                return null;
            return JniHandles.Peer(handle) as IList<T> ?? new JavaList<T>(handle, transfer);
        }

        public static IntPtr ToLocalJniHandle(IList<T> items)
        {
            if (items == null)
                return IntPtr.Zero;
            return (items as IJavaObject ?? new JavaList<T>(items)).Handle;
        }

        public T this[int index] { get => _items[index]; set => _items[index] = value; }
        public int Count => _items.Count;
        public bool IsReadOnly => false;
        public void Add(T item) => _items.Add(item);
        public void Clear() => _items.Clear();
        public bool Contains(T item) => _items.Contains(item);
        public void CopyTo(T[] array, int arrayIndex) => _items.CopyTo(array, arrayIndex);
        public IEnumerator<T> GetEnumerator() => _items.GetEnumerator();
        public int IndexOf(T item) => _items.IndexOf(item);
        public void Insert(int index, T item) => _items.Insert(index, item);
        public bool Remove(T item) => _items.Remove(item);
        public void RemoveAt(int index) => _items.RemoveAt(index);
        IEnumerator IEnumerable.GetEnumerator() => _items.GetEnumerator();
    }

    /// <summary>
    /// A java.util.Set: here a managed set that has a handle.
    /// </summary>
    public partial class JavaSet<T> : Java.Lang.Object, ICollection<T>
    {
        private readonly HashSet<T> _items;

        public JavaSet(IEnumerable<T> items)
        {
            _items = new HashSet<T>(items);
        }

        public JavaSet(IntPtr handle, JniHandleOwnership transfer)
            : base(handle, transfer)
        {
            // As with JavaList, a set wrapped around a handle starts empty here instead of showing
            // the Java set's elements.
            _items = new HashSet<T>();
        }

        public static ICollection<T> FromJniHandle(IntPtr handle, JniHandleOwnership transfer)
        {
            if (handle == IntPtr.Zero)
                return null;
            return JniHandles.Peer(handle) as ICollection<T> ?? new JavaSet<T>(handle, transfer);
        }

        public static IntPtr ToLocalJniHandle(ICollection<T> items)
        {
            if (items == null)
                return IntPtr.Zero;
            return (items as IJavaObject ?? new JavaSet<T>(items)).Handle;
        }

        public int Count => _items.Count;
        public bool IsReadOnly => false;
        public void Add(T item) => _items.Add(item);
        public void Clear() => _items.Clear();
        public bool Contains(T item) => _items.Contains(item);
        public void CopyTo(T[] array, int arrayIndex) => _items.CopyTo(array, arrayIndex);
        public IEnumerator<T> GetEnumerator() => _items.GetEnumerator();
        public bool Remove(T item) => _items.Remove(item);
        IEnumerator IEnumerable.GetEnumerator() => _items.GetEnumerator();
    }

    /// <summary>
    /// A java.util.Set of Java objects without an element type: here a managed collection that has a
    /// handle.
    /// </summary>
    public partial class JavaSet : Java.Lang.Object, ICollection
    {
        private readonly ArrayList _items = new ArrayList();

        public JavaSet(ICollection items)
        {
            foreach (var item in items)
                if (!_items.Contains(item))
                    _items.Add(item);
        }

        /// <summary>
        /// A set wrapped around a handle starts empty here, where Mono.Android would show the Java
        /// set's elements.
        /// </summary>
        public JavaSet(IntPtr handle, JniHandleOwnership transfer)
            : base(handle, transfer)
        {
        }

        public static ICollection FromJniHandle(IntPtr handle, JniHandleOwnership transfer)
        {
            if (handle == IntPtr.Zero)
                return null;
            return JniHandles.Peer(handle) as ICollection ?? new JavaSet(handle, transfer);
        }

        public static IntPtr ToLocalJniHandle(ICollection items)
        {
            if (items == null)
                return IntPtr.Zero;
            return (items as IJavaObject ?? new JavaSet(items)).Handle;
        }

        public int Count => _items.Count;
        public bool IsSynchronized => false;
        public object SyncRoot => _items.SyncRoot;
        public void CopyTo(Array array, int index) => _items.CopyTo(array, index);
        public IEnumerator GetEnumerator() => _items.GetEnumerator();
    }

    /// <summary>
    /// A Java array: here a managed list that has a handle.
    /// </summary>
    public partial class JavaArray<T> : JavaList<T>
    {
        public JavaArray(IntPtr handle, JniHandleOwnership transfer)
            : base(handle, transfer)
        {
        }
    }

    /// <summary>
    /// A java.util.Map: here a managed dictionary that has a handle.
    /// </summary>
    public partial class JavaDictionary<K, V> : Java.Lang.Object, IDictionary<K, V>
    {
        private readonly Dictionary<K, V> _items;

        public JavaDictionary(IDictionary<K, V> items)
        {
            _items = new Dictionary<K, V>(items);
        }

        public JavaDictionary(IntPtr handle, JniHandleOwnership transfer)
            : base(handle, transfer)
        {
            // A map wrapped around a handle starts empty here, where Mono.Android would read the
            // Java map's entries.
            _items = new Dictionary<K, V>();
        }

        public static IDictionary<K, V> FromJniHandle(IntPtr handle, JniHandleOwnership transfer)
        {
            if (handle == IntPtr.Zero)
                return null;
            return JniHandles.Peer(handle) as IDictionary<K, V> ?? new JavaDictionary<K, V>(handle, transfer);
        }

        public static IntPtr ToLocalJniHandle(IDictionary<K, V> items)
        {
            if (items == null)
                return IntPtr.Zero;
            return (items as IJavaObject ?? new JavaDictionary<K, V>(items)).Handle;
        }

        public V this[K key] { get => _items[key]; set => _items[key] = value; }
        public ICollection<K> Keys => _items.Keys;
        public ICollection<V> Values => _items.Values;
        public int Count => _items.Count;
        public bool IsReadOnly => false;
        public void Add(K key, V value) => _items.Add(key, value);
        public void Add(KeyValuePair<K, V> item) => _items.Add(item.Key, item.Value);
        public void Clear() => _items.Clear();
        public bool Contains(KeyValuePair<K, V> item) => ((ICollection<KeyValuePair<K, V>>)_items).Contains(item);
        public bool ContainsKey(K key) => _items.ContainsKey(key);
        public void CopyTo(KeyValuePair<K, V>[] array, int arrayIndex) => ((ICollection<KeyValuePair<K, V>>)_items).CopyTo(array, arrayIndex);
        public IEnumerator<KeyValuePair<K, V>> GetEnumerator() => _items.GetEnumerator();
        public bool Remove(K key) => _items.Remove(key);
        public bool Remove(KeyValuePair<K, V> item) => ((ICollection<KeyValuePair<K, V>>)_items).Remove(item);
        public bool TryGetValue(K key, out V value) => _items.TryGetValue(key, out value);
        IEnumerator IEnumerable.GetEnumerator() => _items.GetEnumerator();
    }

    /// <summary>
    /// A managed stream handed to Java as a java.io.InputStream.
    /// </summary>
    public partial class InputStreamAdapter : Java.IO.InputStream
    {
        public InputStreamAdapter(Stream stream)
        {
            BaseStream = stream;
        }

        public Stream BaseStream { get; }

        public override int Read() => BaseStream.ReadByte();

        public static IntPtr ToLocalJniHandle(Stream value)
        {
            return value == null ? IntPtr.Zero : new InputStreamAdapter(value).Handle;
        }
    }

    /// <summary>
    /// A java.io.InputStream read as a managed stream: the stream handed in through an adapter, or an
    /// empty one.
    /// </summary>
    public static partial class InputStreamInvoker
    {
        public static Stream FromJniHandle(IntPtr handle, JniHandleOwnership transfer)
        {
            if (handle == IntPtr.Zero)
                return null;
            // A handle with no adapter behind it gives an empty stream, unlike Mono.Android, which
            // reads the Java InputStream behind the handle.
            return (JniHandles.Peer(handle) as InputStreamAdapter)?.BaseStream ?? new MemoryStream(new byte[0], false);
        }
    }

    /// <summary>
    /// A managed stream handed to Java as a java.io.OutputStream.
    /// </summary>
    public partial class OutputStreamAdapter : Java.IO.OutputStream
    {
        public OutputStreamAdapter(Stream stream)
        {
            BaseStream = stream;
        }

        public Stream BaseStream { get; }

        public static IntPtr ToLocalJniHandle(Stream value)
        {
            return value == null ? IntPtr.Zero : new OutputStreamAdapter(value).Handle;
        }
    }

    /// <summary>
    /// A java.io.OutputStream written as a managed stream: the stream handed in through an adapter,
    /// or one that keeps what is written.
    /// </summary>
    public static partial class OutputStreamInvoker
    {
        public static Stream FromJniHandle(IntPtr handle, JniHandleOwnership transfer)
        {
            if (handle == IntPtr.Zero)
                return null;
            // A handle with no adapter behind it gives a new memory stream whose bytes reach no
            // Java stream, unlike Mono.Android, which writes to the Java OutputStream behind it.
            return (JniHandles.Peer(handle) as OutputStreamAdapter)?.BaseStream ?? new MemoryStream();
        }
    }

    /// <summary>
    /// The peer-member table of the newer binding style.
    /// </summary>
    public partial class XAPeerMembers : Java.Interop.JniPeerMembers
    {
        public XAPeerMembers(string jniPeerTypeName, Type managedPeerType)
            : base(jniPeerTypeName, managedPeerType)
        {
        }
    }
}
