// Stand-in for Mono.Android's Java.Nio.Channels namespace, which a binding file imports: the channel
// interface alone.
using Android.Runtime;

namespace Java.Nio.Channels
{
    public interface IChannel : IJavaObject
    {
    }
}
