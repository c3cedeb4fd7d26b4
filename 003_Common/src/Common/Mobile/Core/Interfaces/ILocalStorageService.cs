/*
 * Saves a stream to a named file, checks whether a file exists and opens it.
 */
using System.IO;
using System.Threading.Tasks;

namespace Common.Mobile.Core.Interfaces
{
	public interface ILocalStorageService
	{
		Task<bool> SaveFileAsync(string filename, Stream content);

		Task<bool> FileExistsAsync(string filename);

		Task OpenFileAsync(string filename);
	}
}
