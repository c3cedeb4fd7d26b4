// Stand-in for TinyIoC's container, which is neither in the tree (003 holds only its helper types)
// nor served: only what 003's DI calls, written from those calls. Compiled into Common.Mobile.Core
// beside 003's TinyIoC folder. Unregistered concrete classes are built on each resolve; a
// constructor's parameters are resolved from the container, a Lazy<T> as a deferred resolve and a
// Func<T> as a resolve on each call.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace TinyIoC
{
    public sealed class TinyIoCResolutionException : Exception
    {
        public TinyIoCResolutionException(Type type, Exception innerException = null)
            : base($"Unable to resolve type: {type.FullName}", innerException)
        {
        }
    }

    /// <summary>
    /// How a registered type is built: a new instance per resolve, or one shared instance.
    /// </summary>
    public sealed class RegisterOptions
    {
        readonly object _lock = new object();
        readonly Func<TinyIoCContainer, object> _create;
        bool _singleton;
        object _instance;

        internal RegisterOptions(Func<TinyIoCContainer, object> create, bool singleton)
        {
            _create = create;
            _singleton = singleton;
        }

        internal static RegisterOptions ForInstance(object instance)
        {
            return new RegisterOptions(c => instance, true) { _instance = instance };
        }

        public RegisterOptions AsSingleton()
        {
            _singleton = true;
            return this;
        }

        public RegisterOptions AsMultiInstance()
        {
            _singleton = false;
            _instance = null;
            return this;
        }

        internal object GetObject(TinyIoCContainer container)
        {
            if (!_singleton)
            {
                return _create(container);
            }

            lock (_lock)
            {
                return _instance ?? (_instance = _create(container));
            }
        }
    }

    public sealed class TinyIoCContainer
    {
        readonly ConcurrentDictionary<Type, RegisterOptions> _registrations = new ConcurrentDictionary<Type, RegisterOptions>();

        public static TinyIoCContainer Current { get; } = new TinyIoCContainer();

        /// <summary>
        /// A concrete type registered as itself; shared until told otherwise.
        /// </summary>
        public RegisterOptions Register<RegisterType>() where RegisterType : class
        {
            return Register<RegisterType, RegisterType>();
        }

        public RegisterOptions Register<RegisterType, RegisterImplementation>()
            where RegisterType : class
            where RegisterImplementation : class, RegisterType
        {
            return Add(typeof(RegisterType), new RegisterOptions(c => c.Construct(typeof(RegisterImplementation)), true));
        }

        /// <summary>
        /// The factory is called on every resolve; its second argument holds named parameters
        /// (none are passed here).
        /// </summary>
        public RegisterOptions Register<RegisterType>(Func<TinyIoCContainer, IDictionary<string, object>, RegisterType> factory)
            where RegisterType : class
        {
            return Add(typeof(RegisterType), new RegisterOptions(c => factory(c, new Dictionary<string, object>()), false));
        }

        public RegisterOptions Register<RegisterType>(RegisterType instance) where RegisterType : class
        {
            return Register(typeof(RegisterType), instance);
        }

        public RegisterOptions Register(Type registerType, object instance)
        {
            return Add(registerType, RegisterOptions.ForInstance(instance));
        }

        public ResolveType Resolve<ResolveType>() where ResolveType : class
        {
            return (ResolveType)Resolve(typeof(ResolveType));
        }

        public object Resolve(Type resolveType)
        {
            if (_registrations.TryGetValue(resolveType, out var registration))
            {
                return registration.GetObject(this);
            }

            if (resolveType.IsGenericType && resolveType.GetGenericTypeDefinition() == typeof(Lazy<>))
            {
                return GetType().GetMethod(nameof(CreateLazy), BindingFlags.NonPublic | BindingFlags.Instance)
                                .MakeGenericMethod(resolveType.GetGenericArguments())
                                .Invoke(this, null);
            }

            if (resolveType.IsGenericType && resolveType.GetGenericTypeDefinition() == typeof(Func<>))
            {
                return GetType().GetMethod(nameof(CreateFunc), BindingFlags.NonPublic | BindingFlags.Instance)
                                .MakeGenericMethod(resolveType.GetGenericArguments())
                                .Invoke(this, null);
            }

            return Construct(resolveType);
        }

        public bool TryResolve<ResolveType>(out ResolveType resolvedType) where ResolveType : class
        {
            try
            {
                resolvedType = Resolve<ResolveType>();
                return true;
            }
            catch (TinyIoCResolutionException)
            {
                resolvedType = null;
                return false;
            }
        }

        RegisterOptions Add(Type registerType, RegisterOptions options)
        {
            _registrations[registerType] = options;
            return options;
        }

        Lazy<T> CreateLazy<T>() => new Lazy<T>(() => (T)Resolve(typeof(T)));

        Func<T> CreateFunc<T>() => () => (T)Resolve(typeof(T));

        /// <summary>
        /// Uses the constructor marked with TinyIoCConstructorAttribute, else the public one with
        /// the most parameters that all resolve; a parameter that doesn't resolve takes its default
        /// value when it has one.
        /// </summary>
        object Construct(Type type)
        {
            if (!type.IsClass || type.IsAbstract || type == typeof(string) || type.ContainsGenericParameters)
            {
                throw new TinyIoCResolutionException(type);
            }

            var constructors = type.GetConstructors()
                                   .OrderByDescending(c => c.GetCustomAttribute<TinyIoCConstructorAttribute>() != null)
                                   .ThenByDescending(c => c.GetParameters().Length);

            Exception lastError = null;
            foreach (var constructor in constructors)
            {
                object[] arguments;
                try
                {
                    arguments = constructor.GetParameters().Select(ResolveParameter).ToArray();
                }
                catch (TinyIoCResolutionException e)
                {
                    lastError = e;
                    continue;
                }

                try
                {
                    return constructor.Invoke(arguments);
                }
                catch (TargetInvocationException e)
                {
                    throw new TinyIoCResolutionException(type, e.InnerException);
                }
            }

            throw new TinyIoCResolutionException(type, lastError);
        }

        object ResolveParameter(ParameterInfo parameter)
        {
            try
            {
                return Resolve(parameter.ParameterType);
            }
            catch (TinyIoCResolutionException) when (parameter.HasDefaultValue)
            {
                return parameter.DefaultValue;
            }
        }
    }
}
