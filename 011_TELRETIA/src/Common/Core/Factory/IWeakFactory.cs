/*
 * Contract for the weak factory: it creates instances of a requested type, optionally by a given
 * Type and with arguments, creates tasks, disposes tasks or objects by id or hash code, and
 * reports errors.
 */
namespace TELRETIA.Common.Core.Factory
{
    using Args;
    using System.Threading.Tasks;
    using System;

    public interface IWeakFactory : IDisposable
    {
        TOn OnWeak<TOn>() where TOn : class;

        TOn OnWeak<TOn>(params object[] args) where TOn : class;

        TOn OnWeak<TOn>(Type type) where TOn : class;

        TOn OnWeak<TOn>(Type type, params object[] args) where TOn : class;

        Task CreateWakeTask(Action action);

        Task CreateWakeTask(Task task);

        void TryDisposeTask(int taskId);

        void TryDispose(int hashCode);

        event EventHandler<FactoryExceptionEventArgs> OnError;

    }
}
