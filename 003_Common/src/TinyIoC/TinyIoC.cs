/*
 * Declares reflection helpers that expose Type properties as extension methods, plus a marker
 * attribute that picks the constructor for the container to use.
 */
namespace TinyIoC
{
    using System.Diagnostics.CodeAnalysis;
    using System.Reflection;
    using System;

    /// <summary>
    /// Each member only forwards to the Type property of the same name, so callers can use
    /// method-call syntax.
    /// </summary>
    [ExcludeFromCodeCoverage]
    static class ReverseTypeExtender
    {
        public static bool IsClass( this Type type ) => type.IsClass;

        public static bool IsAbstract( this Type type ) => type.IsAbstract;

        public static bool IsInterface( this Type type ) => type.IsInterface;

        public static bool IsPrimitive( this Type type ) => type.IsPrimitive;

        public static bool IsValueType( this Type type ) => type.IsValueType;

        public static bool IsGenericType( this Type type ) => type.IsGenericType;

        public static bool IsGenericParameter( this Type type ) => type.IsGenericParameter;

        public static bool IsGenericTypeDefinition( this Type type ) => type.IsGenericTypeDefinition;

        /// <summary>
        /// Returns null where Type.BaseType does, for example for interfaces and for object itself.
        /// </summary>
        public static Type BaseType( this Type type ) => type.BaseType;

        public static Assembly Assembly( this Type type ) => type.Assembly;
    }

    /// <summary>
    ///     Used to mark a constructor for the container to use
    /// </summary>
    [AttributeUsage( AttributeTargets.Constructor, Inherited = false, AllowMultiple = false )]
    [ExcludeFromCodeCoverage]
    internal sealed class TinyIoCConstructorAttribute : Attribute
    {
    }
}
