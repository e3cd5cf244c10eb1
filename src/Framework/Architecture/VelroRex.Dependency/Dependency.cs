/*
 * Resolves services from a shared Unity container. A container assigned through Container's setter
 * or built earlier is used first; outside an HTTP request one is built from the "unity"
 * configuration section and cached, while inside a request it is fetched each time, uncached, from
 * the application via IContainerAccessor.
 */
namespace VelroRex
{
    using System.Configuration;
    using System.Web;

    using Unity;
    using Unity.Configuration;

    public class Dependency
    {
        private static IUnityContainer _container;

        public static void Register(IUnityContainer container)
        {
            var configSection = (UnityConfigurationSection)ConfigurationManager.GetSection("unity");
            // Applies the section's default container element onto the caller's container.
            configSection.Containers.Default.Configure(container);
        }

        public static T Resolve<T>()
        {
            return Container.Resolve<T>();
        }

        public static T Resolve<T>(object name)
        {
            // An enum value such as Mode.Fast resolves the registration named "Fast".
            return Container.Resolve<T>(name.ToString());
        }

        public static IUnityContainer Container
        {
            get
            {
                // A container from the setter wins over both lookups below.
                if (_container != null)
                    return _container;

                var httpContext = HttpContext.Current;

                if (httpContext == null)
                {
                    try
                    {
                        IUnityContainer container = new UnityContainer();
                        Register(container);
                        return _container = container;
                    }
                    catch (System.Exception e)
                    {
                        // Configuration failures, such as a missing section, surface here with the
                        // cause attached.
                        throw new System.InvalidOperationException("No Unity container found", e);
                    }
                }

                var containerAccessor = httpContext.ApplicationInstance as IContainerAccessor;
                if (containerAccessor == null)
                {
                    return null;
                }

                var containerInstance = containerAccessor.Container;
                if (containerInstance == null)
                {
                    throw new System.InvalidOperationException("No Unity container found");
                }

                return containerInstance;
            }

            set { _container = value; }
        }
    }

    public interface IContainerAccessor
    {
        IUnityContainer Container { get; }
    }
}
