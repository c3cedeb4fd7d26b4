using System;

namespace Melberel.DataSync.Client.Internal
{
    /// <summary>
    /// Links a dependent row, through one of its foreign keys, to the local principal row it
    /// references. Two maps are equal when all their values are.
    /// </summary>
    internal sealed class DataSyncDependencyMap
    {
        public int Id { get; set; }
        public string PrincipalTableName { get; set; }
        public Guid PrincipalPrimaryKeyValue { get; set; }
        public string DependentTableName { get; set; }
        public string DependentPrimaryKeyName { get; set; }
        public Guid DependentPrimaryKeyValue { get; set; }
        public string ForeignKeyName { get; set; }

        public override bool Equals(object obj)
        {
            return obj is DataSyncDependencyMap other &&
                   Id == other.Id &&
                   PrincipalTableName == other.PrincipalTableName &&
                   PrincipalPrimaryKeyValue == other.PrincipalPrimaryKeyValue &&
                   DependentTableName == other.DependentTableName &&
                   DependentPrimaryKeyName == other.DependentPrimaryKeyName &&
                   DependentPrimaryKeyValue == other.DependentPrimaryKeyValue &&
                   ForeignKeyName == other.ForeignKeyName;
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(Id, PrincipalTableName, PrincipalPrimaryKeyValue, DependentTableName,
                DependentPrimaryKeyName, DependentPrimaryKeyValue, ForeignKeyName);
        }
    }
}
