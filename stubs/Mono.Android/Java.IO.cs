// Stand-in for Mono.Android's Java.IO namespace: the java.io peers that the bindings derive from or take.
// Headless: reading a stream that has no managed source gives its end at once.
using System;
using Android.Runtime;

namespace Java.IO
{
    public interface ISerializable : IJavaObject
    {
    }

    [Register("java/io/InputStream", DoNotGenerateAcw = true)]
    public partial class InputStream : Java.Lang.Object
    {
        public InputStream()
        {
        }

        protected InputStream(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// The next byte, 0 to 255, or -1 at the end.
        /// </summary>
        public virtual int Read() => -1;
    }

    [Register("java/io/ByteArrayInputStream", DoNotGenerateAcw = true)]
    public partial class ByteArrayInputStream : InputStream
    {
        protected ByteArrayInputStream(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }
    }

    [Register("java/io/OutputStream", DoNotGenerateAcw = true)]
    public partial class OutputStream : Java.Lang.Object
    {
        public OutputStream()
        {
        }

        protected OutputStream(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }
    }

    [Register("java/io/FilterOutputStream", DoNotGenerateAcw = true)]
    public partial class FilterOutputStream : OutputStream
    {
        protected FilterOutputStream(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }
    }

    [Register("java/io/File", DoNotGenerateAcw = true)]
    public partial class File : Java.Lang.Object
    {
        /// <summary>
        /// A path on this machine's file system.
        /// </summary>
        public File(string pathname)
        {
            Path = pathname;
        }

        public string Path { get; }

        public string AbsolutePath => System.IO.Path.GetFullPath(Path);

        protected File(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }
    }
}
