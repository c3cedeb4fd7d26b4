/*
 * Lets a caller start a task without awaiting it: any exception is logged, wrapped with the
 * message "Error", and is rethrown only when shouldRethrow is true.
 */
using System;
using System.Threading.Tasks;
using Common.Mobile.Core.Utilities;

namespace Common.Mobile.Core.Extensions
{
	public static class TaskExtensions
	{
		public static async void FireAndForgetSafe(this Task task, bool shouldRethrow = false)
		{
			try
			{
				await task.ConfigureAwait(false);
			}
			catch (Exception e)
			{
				Logger.Log(new Exception("Error", e));

				if (shouldRethrow)
				{
					throw;
				}
			}
		}
	}
}
