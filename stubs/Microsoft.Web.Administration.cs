// Stand-in for IIS's Microsoft.Web.Administration, on the file that APPHOST_CONFIG names.
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace Microsoft.Web.Administration
{
    /// <summary>
    /// Wraps the application pools, sites and site applications of the XML file named by
    /// APPHOST_CONFIG as keyed lists, and saves edits back to that file.
    /// </summary>
    public class ServerManager : IDisposable
    {
        readonly string path = Environment.GetEnvironmentVariable("APPHOST_CONFIG");
        readonly XDocument document;

        public ServerManager()
        {
            document = XDocument.Load(path);
            XElement host = document.Root.Element("system.applicationHost");
            ApplicationPools = new(host.Element("applicationPools").Elements("add"), "name");
            Sites = new(host.Element("sites").Elements("site"), "name");
        }

        public ConfigurationElementCollection<ApplicationPool> ApplicationPools { get; }
        public ConfigurationElementCollection<Site> Sites { get; }

        public void CommitChanges()
        {
            document.Save(path);
        }

        /// <summary>
        /// Does nothing, unlike the real class, which frees resources.
        /// </summary>
        public void Dispose()
        {
        }
    }

    public class ConfigurationElement
    {
        public XElement Element;
        public string Name;
    }

    public class ConfigurationElementCollection<T> : List<T> where T : ConfigurationElement, new()
    {
        internal ConfigurationElementCollection(IEnumerable<XElement> elements, string key)
        {
            foreach (XElement element in elements)
            {
                Add(new T { Element = element, Name = (string)element.Attribute(key) });
            }
        }

        public T this[string key] => Find(t => t.Name == key);

        public new void Remove(T element)
        {
            element.Element.Remove();
            base.Remove(element);
        }
    }

    public class ApplicationPool : ConfigurationElement
    {
    }

    public class Site : ConfigurationElement
    {
        public ConfigurationElementCollection<Application> Applications => new(Element.Elements("application"), "path");
    }

    public class Application : ConfigurationElement
    {
    }
}
