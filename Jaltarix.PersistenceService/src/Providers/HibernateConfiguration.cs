using System;
using System.Xml;
using System.Xml.XPath;

namespace Jaltarix.PersistenceService.Providers
{
    /// <summary>
    /// Represents the Hibernate settings as XML object
    /// </summary>
    [Serializable()]
    public class HibernateConfiguration
    {
        /// <summary>
        /// Gets or sets the xml representation of hibernate configuration
        /// and mapping settings
        /// </summary>
        public System.Xml.XmlElement HibernateSettings { get; set; }
    }
}
