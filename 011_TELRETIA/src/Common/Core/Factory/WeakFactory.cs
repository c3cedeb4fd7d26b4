/*
 * Creates objects by reflection and records each in a map keyed by its hash code, and starts tasks
 * while keeping them by task id. Faulted tasks are reported through OnError. TryDispose and
 * Dispose work on the object map, TryDisposeTask on the task map.
 */
namespace TELRETIA.Common.Core.Factory
{
    using Args;
    using System;
    using System.Collections.Concurrent;
    using System.Threading.Tasks;

    /// <summary>
    /// The shared factory: creates instances by reflection and keeps only weak references to them,
    /// so that TryDispose can dispose one that is still alive; runs tasks and reports their failures.
    /// </summary>
    public sealed class WeakFactory : IWeakFactory
    {
        public static IWeakFactory Shared { get; } = new WeakFactory();

        private readonly ConcurrentDictionary<int, WeakReference> _created = new ConcurrentDictionary<int, WeakReference>();
        private readonly ConcurrentDictionary<int, Task> _tasks = new ConcurrentDictionary<int, Task>();

        public event EventHandler<FactoryExceptionEventArgs> OnError;

        public TOn OnWeak<TOn>() where TOn : class => OnWeak<TOn>(typeof(TOn), null);

        public TOn OnWeak<TOn>(params object[] args) where TOn : class => OnWeak<TOn>(typeof(TOn), args);

        public TOn OnWeak<TOn>(Type type) where TOn : class => OnWeak<TOn>(type, null);

        public TOn OnWeak<TOn>(Type type, params object[] args) where TOn : class
        {
            // NonPublic in the flags lets non-public constructors be used, and null args selects
            // the parameterless one. The cast throws when type does not produce a TOn.
            var instance = (TOn)Activator.CreateInstance(type, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic, null, args, null);
            // Callers need this hash code to call TryDispose later. A new instance with an equal
            // hash code replaces the earlier entry.
            _created[instance.GetHashCode()] = new WeakReference(instance);
            return instance;
        }

        public Task CreateWakeTask(Action action) => CreateWakeTask(new Task(action));

        public Task CreateWakeTask(Task task)
        {
            _tasks[task.Id] = task;
            // Runs only on fault, passing the task's AggregateException to OnError.
            task.ContinueWith(t => OnError?.Invoke(this, new FactoryExceptionEventArgs(t.Exception)), TaskContinuationOptions.OnlyOnFaulted);
            // Tasks from the Action overload are always in the Created state, so they start here.
            // A task that has already started is left as it is.
            if (task.Status == TaskStatus.Created)
                task.Start();
            return task;
        }

        public void TryDisposeTask(int taskId)
        {
            // The entry is removed even while the task is still running, but only a completed task
            // is disposed.
            if (_tasks.TryRemove(taskId, out var task) && task.IsCompleted)
                task.Dispose();
        }

        public void TryDispose(int hashCode)
        {
            if (_created.TryRemove(hashCode, out var reference))
                (reference.Target as IDisposable)?.Dispose();
        }

        public void Dispose()
        {
            foreach (var hashCode in _created.Keys)
                TryDispose(hashCode);
        }
    }
}
