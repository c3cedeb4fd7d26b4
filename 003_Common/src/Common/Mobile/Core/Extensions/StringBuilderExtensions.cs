/*
 * Appends text only when it has non-whitespace content, and a null builder passes through
 * unchanged, so chained calls keep going.
 */
using System;
using System.Text;

namespace Common.Mobile.Core.Extensions
{
	public static class StringBuilderExtensions
	{
		public static StringBuilder AppendIfNotNullOrWhiteSpace(this StringBuilder builder, String text)
		{
			if (builder != null && !string.IsNullOrWhiteSpace(text))
			{
				return builder.Append(text);
			}

			return builder;
		}
	}
}
