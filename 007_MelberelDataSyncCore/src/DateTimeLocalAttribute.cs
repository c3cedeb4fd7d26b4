/*
 * Property marker with no data of its own; Inherited lets overriding properties carry it as well.
 */
using System;

namespace Melberel.DataSync.Core
{
    [AttributeUsage(AttributeTargets.Property, Inherited = true)]
    public class DateTimeLocalAttribute : Attribute
    {
    }
}
