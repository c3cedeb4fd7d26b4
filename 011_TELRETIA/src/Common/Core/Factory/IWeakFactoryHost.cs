/*
 * Disposable object that exposes an IWeakFactory instance.
 */
namespace TELRETIA.Common.Core.Factory
{
    using System;

    public interface IWeakFactoryHost : IDisposable
    {
        IWeakFactory WeakFactory { get; }
    }
}
