/*
 * Turns a service interface into a new instance of a class that implements it. Services reads an
 * application setting to get an assembly name and keeps one ServiceFactory per setting key. Each
 * factory searches its assembly for a concrete class assignable to the interface and remembers the
 * class it found. Both caches are Hashtables guarded by a lock, so each assembly is loaded and
 * each interface is resolved once per object, while a new instance is created on every call.
 */
using System;
using System.Collections;
using System.Configuration;
using System.Reflection;

namespace Ease.Core.Framework
{
    public interface IServiceFactory
    {
        object CreateService(Type serviceType);
    }

    /// <summary>
    /// Creates the services of one assembly: for an interface, a new instance of the class there
    /// that implements it.
    /// </summary>
    public class ServiceFactory : IServiceFactory
    {
        private readonly Assembly _assembly;
        /// <summary>
        /// Maps each service type to the class found for it. A missing key reads as null, which
        /// sends CreateService into the scan.
        /// </summary>
        private readonly Hashtable _types = new Hashtable();

        internal ServiceFactory(Assembly assembly)
        {
            _assembly = assembly;
        }

        public object CreateService(Type serviceType)
        {
            Type implementation;
            lock (_types)
            {
                implementation = (Type)_types[serviceType];
                if (implementation == null)
                {
                    // The first concrete assignable class in the order GetTypes returns wins, so
                    // when there are two implementations the choice follows that order.
                    foreach (Type type in _assembly.GetTypes())
                    {
                        if (type.IsClass && !type.IsAbstract && serviceType.IsAssignableFrom(type))
                        {
                            implementation = type;
                            break;
                        }
                    }
                    if (implementation == null)
                        throw new ServiceException("No service in " + _assembly.GetName().Name + " implements " + serviceType.FullName);
                    _types[serviceType] = implementation;
                }
            }
            // This runs outside the lock and is not cached, so every call builds a new instance,
            // and that needs a public parameterless constructor.
            return Activator.CreateInstance(implementation);
        }
    }

    /// <summary>
    /// The service factories named in the application settings: the setting of a key names the
    /// assembly that holds the service implementations.
    /// </summary>
    public class Services
    {
        private readonly Hashtable _factories = new Hashtable();

        public Services(string configKey)
        {
            // Resolves the key at once, so a missing or empty setting throws from the constructor
            // instead of at first use.
            KeyBaseFactory(configKey);
        }

        public ServiceFactory KeyBaseFactory(string configKey)
        {
            lock (_factories)
            {
                ServiceFactory factory = (ServiceFactory)_factories[configKey];
                if (factory == null)
                {
                    string assemblyName = ConfigurationManager.AppSettings[configKey];
                    if (string.IsNullOrEmpty(assemblyName))
                        throw new ServiceException("The application setting " + configKey + " names no service assembly.");
                    factory = new ServiceFactory(Assembly.Load(assemblyName));
                    _factories[configKey] = factory;
                }
                return factory;
            }
        }
    }
}
