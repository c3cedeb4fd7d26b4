/*
 * Picks the Guid that identifies a binary record, depending on the backend version string.
 */
using System;
using System.Linq;
using SQLite;
using System.Reflection;

namespace Melberel.DataSync.Core
{
	public static class IBinarySynchronizableExtensions
	{
		public static Guid GetBinaryId(this IBinarySynchronizable binarySynchronizable, string version)
		{
		    if (version == Constants.LEGACY_BACKEND_VERSION)
		    {
                // For the legacy version, reads the public property whose SQLite Column name is
                // "id" in any letter case. The type must have such a property, and it must hold a
                // Guid for the cast to work.
                var property = binarySynchronizable
                    .GetType()
                    .GetProperties(BindingFlags.Public | BindingFlags.Instance)
                    .FirstOrDefault(x => x.GetCustomAttribute<ColumnAttribute>() != null && x.GetCustomAttribute<ColumnAttribute>().Name.Equals("id", StringComparison.OrdinalIgnoreCase));
		        var id = (Guid) property.GetValue(binarySynchronizable);
		        return id;
            }

            // For any other version, a record copied from another one is identified by the
            // source's id; otherwise its own ReferenceId is used.
            if (binarySynchronizable.CopyFromReferenceId.HasValue)
			    return binarySynchronizable.CopyFromReferenceId.Value;
			return binarySynchronizable.ReferenceId;
		}
	}
}
