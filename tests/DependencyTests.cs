/*
 * Tests the static Dependency resolver in one ordered method, since later steps rely on the shared
 * static state in Dependency.Container and HttpContext.Current left by earlier ones. It covers the
 * default container, an assigned one, and the container of the current HTTP application read
 * through IContainerAccessor.
 */
namespace VelroRex.Tests
{
    using System;
    using System.Globalization;
    using System.Web;

    using Unity;
    using Xunit;

    public class DependencyTests : HttpApplication, IContainerAccessor
    {
        public enum Format { Dates }

        public IUnityContainer Container { get; set; }

        [Fact]
        public void ResolvesFromEachSource()
        {
            Assert.Same(Dependency.Container, Dependency.Container);
            Assert.IsType<NumberFormatInfo>(Dependency.Resolve<IFormatProvider>());
            Assert.IsType<DateTimeFormatInfo>(Dependency.Resolve<IFormatProvider>(Format.Dates));

            Dependency.Container = new UnityContainer().RegisterInstance(this);
            Assert.Same(this, Dependency.Resolve<DependencyTests>());
            Dependency.Container = null;

            HttpContext.Current = new HttpContext(new HttpRequest(null, "http://localhost/", null), new HttpResponse(null));
            Assert.Null(Dependency.Container);
            HttpContext.Current.ApplicationInstance = this;
            // With the application as accessor but its Container still null, reading throws
            // instead of returning null.
            Assert.Throws<InvalidOperationException>(() => Dependency.Container);
            Container = new UnityContainer();
            Assert.Same(Container, Dependency.Container);
        }
    }
}
