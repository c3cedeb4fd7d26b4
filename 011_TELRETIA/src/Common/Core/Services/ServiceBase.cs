/*
 * Service base types: the plain one is disposable, and the generic one also holds a lazily
 * obtained helper service.
 */
namespace TELRETIA.Common.Core.Services
{
    public abstract class ServiceBase : DisposableCoreBase
    {
    }

    // ReSharper disable once InconsistentNaming
    public abstract class ServiceBase<THighlyUsageService> : DisposableCoreBase<THighlyUsageService>
        where THighlyUsageService : ServiceBase
    {
    }
}
