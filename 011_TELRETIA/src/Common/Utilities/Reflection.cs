/*
 * Returns the member name from a lambda such as () => item.Title, giving "Title"; any other kind
 * of body makes the as cast null and throws NullReferenceException.
 */
using System;
using System.Linq.Expressions;

namespace TELRETIA.Common.Utilities
{
	public static class Reflection
	{
        public static string GetPropertyName<T>(Expression<Func<T>> propertyExpression)
        {
            var asMemberExpression = propertyExpression.Body as MemberExpression;
            return asMemberExpression.Member.Name;
        }
	}
}
