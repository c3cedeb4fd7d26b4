// Stand-in for the Java.Interop surface that Mono.Android's newer generated bindings (002) use: peer
// members, method invocation by id and argument values, and the type registrations. Headless, as
// Android.Runtime's JNIEnv: a class reference is a handle from the counter; a call on an object or class
// of a Java library that stands in here runs there (JavaVM); otherwise creating an instance or calling a
// method that gives an object gives a new handle, and the other calls give the default.
using System;
using Android.Runtime;

namespace Java.Interop
{
    public interface IJavaPeerable
    {
        JniObjectReference PeerReference { get; }
    }

    public struct JniObjectReference
    {
        public JniObjectReference(IntPtr handle)
        {
            Handle = handle;
        }

        public IntPtr Handle { get; }
    }

    public struct JniArgumentValue
    {
        private readonly IntPtr _value;

        public JniArgumentValue(IntPtr value)
        {
            _value = value;
        }

        public JniArgumentValue(bool value)
        {
            _value = new IntPtr(value ? 1 : 0);
        }

        public JniArgumentValue(int value)
        {
            _value = new IntPtr(value);
        }

        internal long Value => _value.ToInt64();
    }

    public sealed class JniType
    {
        internal JniType(string name)
        {
            Name = name;
            PeerReference = new JniObjectReference(JNIEnv.FindClass(name));
        }

        public string Name { get; }

        public JniObjectReference PeerReference { get; }
    }

    public class JniPeerMembers
    {
        private JniType _jniPeerType;

        public JniPeerMembers(string jniPeerTypeName, Type managedPeerType)
        {
            JniPeerTypeName = jniPeerTypeName;
            ManagedPeerType = managedPeerType;
            InstanceMethods = new JniInstanceMethods();
            StaticMethods = new JniStaticMethods(jniPeerTypeName);
        }

        public string JniPeerTypeName { get; }

        public Type ManagedPeerType { get; }

        public JniType JniPeerType => _jniPeerType ?? (_jniPeerType = new JniType(JniPeerTypeName));

        public JniInstanceMethods InstanceMethods { get; }

        public JniStaticMethods StaticMethods { get; }
    }

    public sealed unsafe class JniInstanceMethods
    {
        internal JniInstanceMethods()
        {
        }

        public JniObjectReference StartCreateInstance(string constructorSignature, Type declaringType, JniArgumentValue* parameters)
        {
            return new JniObjectReference(JavaVM.New(JNIEnv.GetJniName(declaringType), constructorSignature, Raw(parameters, constructorSignature)));
        }

        public void FinishCreateInstance(string constructorSignature, IJavaPeerable self, JniArgumentValue* parameters)
        {
        }

        public JniObjectReference InvokeVirtualObjectMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters)
        {
            return new JniObjectReference(AsHandle(Invoke(encodedMember, self, parameters)));
        }

        public void InvokeNonvirtualVoidMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters)
        {
            Invoke(encodedMember, self, parameters);
        }

        public bool InvokeNonvirtualBooleanMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters)
        {
            return Invoke(encodedMember, self, parameters) is bool value && value;
        }

        public int InvokeNonvirtualInt32Method(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters)
        {
            return Invoke(encodedMember, self, parameters) is int value ? value : 0;
        }

        public JniObjectReference InvokeNonvirtualObjectMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters)
        {
            return new JniObjectReference(AsHandle(Invoke(encodedMember, self, parameters)));
        }

        private static object Invoke(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters)
        {
            return JavaVM.Invoke(self.PeerReference.Handle, encodedMember, Raw(parameters, JavaVM.Split(encodedMember).Signature));
        }

        internal static IntPtr AsHandle(object result) => result == JavaVM.NotStoodIn ? JniHandles.Next() : JavaVM.ToHandle(result);

        internal static long[] Raw(JniArgumentValue* parameters, string signature)
        {
            var raw = new long[parameters == null ? 0 : JavaVM.Parse(signature).Parameters.Count];
            for (var i = 0; i < raw.Length; i++)
                raw[i] = parameters[i].Value;
            return raw;
        }
    }

    public sealed unsafe class JniStaticMethods
    {
        private readonly string _className;

        internal JniStaticMethods(string className)
        {
            _className = className;
        }

        public JniObjectReference InvokeObjectMethod(string encodedMember, JniArgumentValue* parameters)
        {
            var (name, signature) = JavaVM.Split(encodedMember);
            return new JniObjectReference(JniInstanceMethods.AsHandle(
                JavaVM.InvokeStatic(_className, name, signature, JniInstanceMethods.Raw(parameters, signature))));
        }
    }

    /// <summary>
    /// The binding assemblies' package lookups. There is no Java side to hand class names in, so
    /// registering keeps nothing.
    /// </summary>
    public static class TypeManager
    {
        public static void RegisterPackages(string[] packages, Converter<string, Type>[] lookups)
        {
        }

        /// <summary>
        /// Finds "javaName:managedName" among the mappings and gives the managed name, a nested type
        /// written "Outer+Inner" as Type.GetType reads it, or null.
        /// </summary>
        public static string LookupTypeMapping(string[] mappings, string javaType)
        {
            string prefix = javaType + ":";
            foreach (var mapping in mappings)
                if (mapping.StartsWith(prefix, StringComparison.Ordinal))
                    return mapping.Substring(prefix.Length).Replace('/', '+');
            return null;
        }
    }
}
