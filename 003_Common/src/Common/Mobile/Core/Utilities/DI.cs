/*
 * Wraps the process-wide TinyIoC container behind static helpers for registering and resolving
 * services, plus two reflection lookups. Registrations made here are seen by any code that
 * resolves from TinyIoCContainer.Current. Singleton mappings hand out one shared instance, while
 * multi-instance mappings build a new object on every resolve.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Reflection;
using TinyIoC;

namespace Common.Mobile.Core.Utilities
{
    [ExcludeFromCodeCoverage]
    public static class DI
    {
        static readonly TinyIoCContainer Injector = TinyIoCContainer.Current;
        public static void MapSingleton<TSingleton>() where TSingleton : class
        {
            Injector.Register<TSingleton>()
                    .AsSingleton();
        }

        public static void MapTransient<TSingleton>() where TSingleton : class
        {
            Injector.Register<TSingleton>()
                    .AsMultiInstance();
        }

        public static void MapClassToInterface<TImplementation, TInterface>() where TImplementation : class, TInterface where TInterface : class
        {
            Injector.Register<TInterface, TImplementation>()
                    .AsMultiInstance();
        }

        public static void MapClassToInterfaceSingleton<TImplementation, TInterface>() where TImplementation : class, TInterface where TInterface : class
        {
            Injector.Register<TInterface, TImplementation>()
                     .AsSingleton();
        }

        /// <summary>
        /// The container calls the factory to build the instance, ignoring the container and named
        /// parameters it passes to the delegate.
        /// </summary>
        public static void MapFactoryToInterface<TInterface>(Func<TInterface> factory) where TInterface : class
        {
            Injector.Register<TInterface>((c, p) => factory());
        }

        public static TGet Get<TGet>() where TGet : class
        {
            return Injector.Resolve<TGet>();
        }

        public static object Get(Type pageType)
        {
            return Injector.Resolve(pageType);
        }

        /// <summary>
        /// Returns false instead of throwing when the type cannot be resolved.
        /// </summary>
        public static bool TryGet<TGet>(out TGet service) where TGet : class
        {
            return Injector.TryResolve<TGet>(out service);
        }

        public static void RegisterInstance<TInstance>(TInstance instance) where TInstance : class
        {
            Injector.Register(instance);
        }

        /// <summary>
        /// Registers the same object under every interface its runtime type implements, inherited
        /// ones included, so resolving any of them returns this instance.
        /// </summary>
        public static void RegisterInstanceAsImplementedInterfaces(object instance)
        {
            foreach (var x in instance.GetType().GetInterfaces())
            {
                Injector.Register(x, instance);
            }
        }

        /// <summary>
        /// Matches public instance methods by exact, case-sensitive name. Returns null when none
        /// match, and throws AmbiguousMatchException when the name matches more than one, for
        /// example two Save overloads.
        /// </summary>
        public static MethodInfo GetMethod(Type sourceType, string methodName)
        {
            var results = sourceType.GetMethods(BindingFlags.Public | BindingFlags.Instance)
                                    .Where(mi => string.Equals(methodName, mi.Name, StringComparison.Ordinal))
                                    .ToList();

            if (results.Count > 1)
            {
                throw new AmbiguousMatchException();
            }

            return results.FirstOrDefault();
        }

        /// <summary>
        /// Uses the same rule as GetMethod, applied to public instance properties: null when
        /// nothing matches, AmbiguousMatchException when more than one does.
        /// </summary>
        public static PropertyInfo GetProperty(Type sourceType, string propertyName)
        {
            var results = sourceType.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                                    .Where(mi => string.Equals(propertyName, mi.Name, StringComparison.Ordinal))
                                    .ToList();

            if (results.Count > 1)
            {
                throw new AmbiguousMatchException();
            }

            return results.FirstOrDefault();
        }
    }
}
