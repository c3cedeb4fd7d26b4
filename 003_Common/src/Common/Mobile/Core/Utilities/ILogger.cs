/*
 * Logs exceptions, optionally with file, location and issue text.
 */
using System;

using Common.Mobile.Core.Models;

namespace Common.Mobile.Core.Utilities
{
	public interface ILogger
	{
		void Log(Exception ex);
		void Log(Exception ex, string filename, string where, string issue);
	}
}
