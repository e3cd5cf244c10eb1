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
            configSection.Containers.Default.Configure(container);
        }

        public static T Resolve<T>()
        {
            return Container.Resolve<T>();
        }

        public static T Resolve<T>(object name)
        {
            return Container.Resolve<T>(name.ToString());
        }

        public static IUnityContainer Container
        {
            get
            {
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
                        throw new System.InvalidOperationException("No Unity container found", e);
                    }
                }

                var container_accessor = httpContext.ApplicationInstance as IContainerAccessor;
                if (container_accessor == null)
                {
                    return null;
                }

                var container_instance = container_accessor.Container;
                if (container_instance == null)
                {
                    throw new System.InvalidOperationException("No Unity container found");
                }

                return container_instance;
            }

            set { _container = value; }
        }
    }

    public interface IContainerAccessor
    {
        IUnityContainer Container { get; }
    }
}
