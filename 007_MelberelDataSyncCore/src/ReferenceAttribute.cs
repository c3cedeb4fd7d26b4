/*
 * Marks a foreign key property with the type and property it points to. The push executor reads
 * ReferencedTable and ReferencedKey to copy a key from an already pushed dependency into the
 * marked property.
 */
using System;
using System.Reflection;

namespace Melberel.DataSync.Core
{
    [AttributeUsage(AttributeTargets.Property, Inherited = true)]
    public class ReferenceAttribute : Attribute
    {
        private readonly PropertyInfo _property;
        public Type ReferencedTable { get; private set; }
        public string ReferencedKey { get; private set; }

        public ReferenceAttribute(Type referencedClass, string referencedProperty)
        {
            ReferencedTable = referencedClass;
            ReferencedKey = referencedProperty;
            // Resolved once, at construction; an unknown property name leaves _property null, and
            // GetValue and SetValue then throw.
            _property = referencedClass.GetRuntimeProperty(referencedProperty);
        }

        public object GetValue(object obj) => _property.GetValue(obj);
        public void SetValue(object obj, object value) => _property.SetValue(obj, value);
    }
}
