/*
 * Attribute placed at most once per property, carrying a required name and an optional IdProperty
 * string.
 */
using System;

namespace Melberel.DataSync.Core
{
    [AttributeUsage(AttributeTargets.Property, Inherited = true, AllowMultiple = false)]
    public class SynchronizableMetadataAttribute : Attribute
    {
        public string Name { get; private set; }
        /// <summary>
        /// Set as a named argument where the attribute is applied; stays null when omitted.
        /// </summary>
        public string IdProperty { get; set; }

        public SynchronizableMetadataAttribute(string name)
        {
            Name = name;
        }
    }
}
