/*
 * Key context base that supplies a resource type and an optional fallback lookup function.
 */
namespace TELRETIA.Common.Core.KeyContext
{
    using System;

    public abstract class KeyContextBase : DisposableCoreBase
    {
        public virtual Type ResourceType { get; }

        public virtual Func<string, string[]> GetValueMethod { get; } = null;
    }
}
