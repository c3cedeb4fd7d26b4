/*
 * Models that render themselves as a sequence of strings for printing.
 */
using System.Collections.Generic;

namespace Common.Mobile.Core.Interfaces
{
	public interface IPrintModel
	{
		IEnumerable<string> GetPrintString();
	}
}
