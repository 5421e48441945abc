using System;
using System.Xml;
using System.Reflection;
using System.IO;

namespace Jaltarix.ConfigurationService
{
    /// <summary>
    /// Responsible for opening and reading the Configuration.xml file
    /// </summary>
    internal static class ConfigurationFileReader
    {
        /// <summary>
        /// Object used as a lock for synchronized code.
        /// </summary>
        private static object lockObject = new object();

        /// <summary>
        /// The name of the configuration file
        /// </summary>
        private const string ConfigurationFile = "Configuration.xml";

        /// <summary>
        /// Holds the configuration document
        /// </summary>
        private static XmlDocument configurationDocument;

        /// <summary>
        /// Determines the proper configuration file and reads it
        /// </summary>
        /// <remarks>
        /// Check sequence:
        /// 1) The current working directory
        /// 2) Default witin the assembly folder (dll's).
        /// </remarks>
        /// <returns>The XmlDocument of the configuration file</returns>
        public static XmlDocument GetConfigurationFile()
        {
            return GetConfigurationFile(false);
        }

        /// <summary>
        /// Gets the XML document containing the configuration information.
        /// </summary>
        /// <param name="refreshFile">if set to <c>true</c> [refresh file].</param>
        /// <returns>The XmlDocument of the configuration file</returns>
        public static XmlDocument GetConfigurationFile(bool refreshFile)
        {
            // Loading under the lock keeps two threads from reading the file at once, but the
            // returned reference is read after the lock is released.
            lock (lockObject)
            {
                ReadConfiguration(refreshFile);
            }
            return configurationDocument;
        }

        /// <summary>
        /// Gets the configuration section for a specific xpath.
        /// </summary>
        /// <param name="xpath">The xpath.</param>
        /// <returns>The XmlNode for the xpath provided</returns>
        /// <exception cref="System.ArgumentNullException">the xpath cannot be null or empty</exception>
        public static XmlNode GetConfigurationSection(string xpath)
        {
            if (string.IsNullOrEmpty(xpath))
            {
                throw new ArgumentNullException("xpath");
            }

            // Returns null when the file has never been loaded; only GetConfigurationFile loads
            // it, and this method does not.
            if (configurationDocument != null)
            {
                return configurationDocument.SelectSingleNode(xpath);
            }
            return null;
        }

        /// <summary>
        /// Reads the configuration file into the default XmlDocument class.
        /// </summary>
        /// <param name="refreshFile">if set to <c>true</c> [refresh file].</param>
        private static void ReadConfiguration(bool refreshFile)
        {
            // The document is cached after the first load; only refreshFile true reloads it.
            if (configurationDocument != null && !refreshFile)
            {
                return;
            }
            // The document is cached only once it has loaded, so a failed load is tried again.
            XmlDocument document = new XmlDocument();
            // With no resolver, external DTDs and entities are not fetched while loading.
            document.XmlResolver = null;
            document.Load(RetreiveConfigurationFilePath());
            configurationDocument = document;
        }

        /// <summary>
        /// Retreives the configuration file path based
        /// a number of default cases.
        /// </summary>
        /// <returns>The string of where the file is</returns>
        private static string RetreiveConfigurationFilePath()
        {
            // The relative name resolves against the current working directory, so that file wins
            // over the copy beside the library.
            if (File.Exists(ConfigurationFile))
            {
                return ConfigurationFile;
            }
            string executingDirectory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            string dllFileLocation = Path.Combine(executingDirectory, ConfigurationFile);
            // This path is returned even if no file exists there, in which case Load throws.
            return dllFileLocation;
        }
    }
}
