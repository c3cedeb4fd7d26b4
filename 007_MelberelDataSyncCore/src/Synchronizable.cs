/*
 * Base for synchronized records: each new instance gets a sequential ReferenceId and a UTC
 * RecordDate. ToString names the record from SynchronizableMetadataAttribute when the type has
 * one, reading the id property by reflection. Any part left blank falls back to the overridable
 * hooks.
 */
using System;
using System.Linq;

namespace Melberel.DataSync.Core
{
    public abstract class Synchronizable : ISynchronizable
    {
        protected Synchronizable()
        {
            ReferenceId = Utility.SequentialGuid.NewGuid();
            RecordDate = DateTime.UtcNow;
        }

        public Guid ReferenceId { get; set; }
        public DateTime RecordDate { get; set; }
        public bool IsInactive { get; set; }
        public DateTime? UpdatedAt { get; set; }
        public byte[] Version { get; set; }
        public DateTime MobileDate { get; set; }
        public bool IsTemporary { get; set; }
        
        public override string ToString()
        {
            var name = string.Empty;
            var identification = string.Empty;
        
            var metadata = GetType().GetCustomAttributes(true).OfType<SynchronizableMetadataAttribute>().FirstOrDefault();
            if (metadata != null)
            {
                name = metadata.Name;
        
                // Any failure reading IdProperty, such as a missing or misspelled name, leaves
                // identification empty so that GetIdentification supplies it.
                try
                {
                    identification = GetType().GetProperty(metadata.IdProperty).GetValue(this)?.ToString();
                }
                catch
                {
                    identification = string.Empty;
                }
            }
        
            if (string.IsNullOrWhiteSpace(name))
                name = GetName();
        
            if (string.IsNullOrWhiteSpace(identification))
                identification = GetIdentification();
        
            // An override of ToStringTemplate must keep the {0} and {1} slots. Without metadata
            // the result is the type name, followed by "(identified by `…`)" holding the
            // ReferenceId.
            return string.Format(ToStringTemplate(), name, identification);
        }
        
        protected virtual string ToStringTemplate() => "{0} (identified by `{1}`)";
        protected virtual string GetName() => GetType().Name;
        protected virtual string GetIdentification() => ReferenceId.ToString();
    }
}
