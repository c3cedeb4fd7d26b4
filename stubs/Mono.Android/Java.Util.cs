// Stand-in for Mono.Android's Java.Util and Java.Util.Zip namespaces: the peers the bindings implement,
// derive from or take.
using System;
using Android.Runtime;

namespace Java.Util
{
    public interface IObserver : IJavaObject
    {
    }
}

namespace Java.Util.Zip
{
    [Register("java/util/zip/InflaterInputStream", DoNotGenerateAcw = true)]
    public partial class InflaterInputStream : Java.IO.InputStream
    {
        protected InflaterInputStream(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }
    }

    [Register("java/util/zip/CRC32", DoNotGenerateAcw = true)]
    public partial class CRC32 : Java.Lang.Object
    {
        protected CRC32(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }
    }
}
