// Stand-in for the Unity.Configuration package.
namespace Unity.Configuration
{
    using System;
    using System.Configuration;
    using System.Xml;
    using System.Xml.Linq;
    using System.Xml.XPath;

    public class UnityConfigurationSection : ConfigurationSection
    {
        public ContainerElementCollection Containers { get; } = new ContainerElementCollection();

        protected override void DeserializeSection(XmlReader reader)
        {
            Containers.Default = new ContainerElement { Element = XElement.Load(reader).XPathSelectElement("container[not(@name)]") };
        }
    }

    public class ContainerElementCollection
    {
        public ContainerElement Default { get; set; }
    }

    public class ContainerElement
    {
        internal XElement Element;

        public void Configure(IUnityContainer container)
        {
            // Reads only type, mapTo and name; unlike Unity, it ignores lifetimes, injection
            // members, aliases and namespace lookups.
            foreach (var register in Element.Elements("register"))
                container.RegisterType(Type.GetType((string)register.Attribute("type")), Type.GetType((string)register.Attribute("mapTo")), (string)register.Attribute("name"), null);
        }
    }
}
