/*
 * Base classes for disposable components that reach the process-wide shared weak factory. The
 * generic variant obtains a TService from that factory on first access to Service and disposes it
 * together with itself.
 */
namespace TELRETIA.Common.Core
{
    using System;
    using TELRETIA.Common.Core.Services;

    public abstract class DisposableCoreBase : Factory.IWeakFactoryHost
    {
        public Factory.IWeakFactory WeakFactory => Factory.WeakFactory.Shared;

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
        }
    }

    // ReSharper disable once InconsistentNaming
    public abstract class DisposableCoreBase<TService> : DisposableCoreBase where TService : ServiceBase
    {
        private TService _service;

        private bool _disposed;

        public TService Service
        {
            // The first read asks the factory for a TService and caches it; later reads reuse the
            // cached instance.
            get { return _service ?? (_service = WeakFactory.OnWeak<TService>()); }
        }

        protected override void Dispose(bool disposing)
        {
            if ( disposing && !_disposed )
            {
                // The flag is set before releasing the service, so a second Dispose call does
                // nothing. Clearing the field means a later Service read would fetch a new
                // instance.
                _disposed = true;
                (_service as DisposableCoreBase)?.Dispose();
                _service = default(TService);
            }

            base.Dispose(disposing);
        }
    }
}
