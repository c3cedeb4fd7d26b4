// Stand-in for Mono.Android's Org.W3c.Dom namespace: the XML node interfaces the bindings take and give.
using Android.Runtime;

namespace Org.W3c.Dom
{
    public interface INode : IJavaObject
    {
    }

    public interface IDocument : INode
    {
    }
}
