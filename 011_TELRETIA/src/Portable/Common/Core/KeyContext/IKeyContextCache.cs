namespace TELRETIA.Portable.Common.Core.KeyContext
{
    /// <summary>
    /// The interface stores string values only; callers must convert other types to and from
    /// strings themselves.
    /// </summary>
    public interface IKeyContextCache
	{
		/// <summary>
		/// Caches a string value with the provided key
		/// </summary>
		/// <param name="key"></param>
		/// <param name="value"></param>
		void SetString(string key, string value);

		/// <summary>
		/// Gets a string value cached with the provided key
		/// </summary>
		/// <param name="key"></param>
		/// <returns>Cached value for the provided key or null if the key does not exist</returns>
		string GetString(string key);
	}
}
