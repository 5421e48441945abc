using System;
using System.Xml;
using System.IO;
using System.Xml.Serialization;
using System.Globalization;

namespace Jaltarix.ConfigurationService
{
    /// <summary>
    /// Responsible for creating the configuration instance
    /// </summary>
    internal class ConfigurationInstanceCreator
    {
        /// <summary>
        /// Generically gets the configuration using the <see cref="Mapping.ConfigurationXPath"/> and deserializes
        /// into the proper type, T.
        /// </summary>
        /// <typeparam name="T">Return type</typeparam>
        /// <returns>A configuration instance of Type T</returns>
        public T GetConfiguration<T>()
        {
            Mapping configurationMapping = MappingReader.Instance.GetConfigurationMapping(typeof(T));
            // The xpath is evaluated against the document cached by ConfigurationFileReader, which
            // the mapping read has already loaded.
            XmlNode configurationXmlNode = ConfigurationFileReader.GetConfigurationSection(configurationMapping.ConfigurationXPath);
            if (configurationXmlNode == null)
            {
                throw new MappingNotFoundException(string.Format(CultureInfo.CurrentCulture, "Section [{0}] for Type [{1}]", configurationMapping.ConfigurationXPath, typeof(T).FullName));
            }
            MemoryStream sectionStream = new MemoryStream();
            XmlWriter writer = XmlWriter.Create(sectionStream);
            configurationXmlNode.WriteTo(writer);
            writer.Close();
            // Rewind so the serializer reads the section from its first byte, not from the end
            // left by the writer.
            sectionStream.Position = 0;

            // The section's root element must match what XmlSerializer expects for T, by default
            // the type name or its XmlRoot name.
            XmlSerializer serializer = new XmlSerializer(typeof(T));
            return (T)serializer.Deserialize(sectionStream);
        }
    }
}
