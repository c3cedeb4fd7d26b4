/*
 * Copies property values from the receiver into another object by matching property names through
 * reflection, so the two objects may be of unrelated types.
 */
using System.Reflection;

namespace TELRETIA.Common.Extensions.Objects
{
    public static class ObjectExtension
    {
        public static void InflateFrom(this object sourceObject,
                                                    object destinationObject)
        {
            var SourceType = sourceObject.GetType();
            var DestinationType = destinationObject.GetType();

            foreach (var srcProp in SourceType.GetRuntimeProperties())
            {
                var TempProperty = DestinationType.GetRuntimeProperty(srcProp.Name);
                // A property is skipped when the destination has none of that name or it has no
                // setter; a same-named property of an incompatible type makes SetValue throw
                // ArgumentException.
                if (TempProperty?.SetMethod != null)
                {
                    var TempValue = srcProp.GetValue(sourceObject, null);
                    TempProperty.SetValue(destinationObject, TempValue, null);
                }
            }
        }

    }
}
