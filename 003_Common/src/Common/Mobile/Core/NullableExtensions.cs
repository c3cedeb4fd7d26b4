/*
 * Converts between plain and nullable value types using either a sentinel value or a predicate.
 */
using System;

namespace Common.Mobile.Core
{
    public static class NullableExtensions
    {
        /// <summary>
        /// Returns null when value equals nullValue by Equals, and otherwise wraps it:
        /// 0.ToNullable(0) gives null, while 5.ToNullable(0) gives 5.
        /// </summary>
        public static T? ToNullable<T>(this T value, T nullValue) where T : struct
        {
            return !value.Equals(nullValue) ? new T?(value) : null;
        }

        /// <summary>
        /// The condition receives the nullable itself, so it may be passed null; a true result
        /// yields null, otherwise value passes through unchanged.
        /// </summary>
        public static T? NullIf<T>(this T? value, Func<T?, bool> nullCondition) where T : struct
        {
            if (nullCondition == null)
            {
                throw new ArgumentNullException(nameof(nullCondition));
            }

            return !nullCondition(value) ? value : (T?)null;
        }
    }
}
