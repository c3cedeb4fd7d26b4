/*
 * Reads a property named by a lambda such as x => x.Name: the lambda body is cast to
 * MemberExpression and its member to PropertyInfo, which is then read from an instance or
 * returned.
 */
using System;
using System.Linq.Expressions;
using System.Reflection;

namespace TELRETIA.Common.Extensions.Epressions
{

    public static class ExpressionExtension
    {
        public static string GetPropertyValueAsString<TClass>(this 
            Expression<Func<TClass, object>> expression, TClass instance)
              where TClass : class
        {
            // Non-string values come back null through the as cast; for a value-type property the
            // compiler wraps the body in a Convert node, so the MemberExpression cast throws
            // InvalidCastException.
            return ((PropertyInfo)((MemberExpression)expression.Body).Member).GetValue(instance) as string;
        }

        public static PropertyInfo GetPropertyInfo<TClass>(this 
            Expression<Func<TClass, object>> expression)
            where TClass : class
        {
            return (PropertyInfo)((MemberExpression)expression.Body).Member;
        }
    }
}
