using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Globalization;

namespace Jaltarix.ConfigurationService
{
    /// <summary>
    /// Handles the reading of the mapping information in the configuration file
    /// </summary>
    internal class MappingReader
    {
        #region fields

        /// <summary>
        /// Stays null until ReadMappings runs; holds one entry per child of
        /// /configuration/mappings, in file order.
        /// </summary>
        private MappingCollection mappingCollection;

        /// <summary>
        /// Object used as a lock for synchronized code.
        /// </summary>
        private static object lockObject = new object();

        /// <summary>
        /// Holds the instance of the reader
        /// </summary>
        private static MappingReader instance;

        #endregion fields

        #region ctors

        /// <summary>
        /// Initializes a new instance of the MappingReader class
        /// </summary>
        private MappingReader()
        {
        }

        #endregion ctors

        #region public

        /// <summary>
        /// Gets the instance.
        /// </summary>
        /// <value>The instance.</value>
        public static MappingReader Instance
        {
            get
            {
                // The null test is repeated inside the lock, and the reader is published only
                // after its mappings are read, so no thread sees a half-built reader and a failed
                // read is tried again on the next call.
                if (instance == null)
                {
                    lock (lockObject)
                    {
                        if (instance == null)
                        {
                            MappingReader reader = new MappingReader();
                            // Mappings are read once per reader, so edits to the file after first use
                            // are not seen here.
                            reader.ReadMappings();
                            instance = reader;
                        }
                    }
                }
                return instance;
            }
        }

        /// <summary>
        /// Gets the configuration mapping based on the type.
        /// </summary>
        /// <param name="objectType">Type of the object.</param>
        /// <returns>The Mapping instance</returns>
        public Mapping GetConfigurationMapping(Type objectType)
        {
            // Types are compared by FullName, so a mapping whose type string could not be resolved
            // by Type.GetType has a null ObjectType and never matches.
            IEnumerable<Mapping> mappingEnumerable = this.mappingCollection.Where(
                    mappingItem => mappingItem.ObjectType != null && mappingItem.ObjectType.FullName.Equals(objectType.FullName));
            if (mappingCollection == null || mappingEnumerable.Count() == 0)
            {
                throw new MappingNotFoundException(string.Format(CultureInfo.CurrentCulture, "Mapping for Type [{0}]", objectType.FullName));
            }

            // When several entries name the same type, the first in file order wins.
            return mappingEnumerable.First();
        }

        #endregion public

        #region private

        /// <summary>
        /// Reads the mappings.
        /// </summary>
        private void ReadMappings()
        {
            lock (lockObject)
            {
                // A fresh collection replaces any earlier one, so repeated reads never accumulate
                // duplicates.
                this.mappingCollection = new MappingCollection();
                XmlDocument configurationDocument = ConfigurationFileReader.GetConfigurationFile();
                XmlNodeList mappingNodeList = configurationDocument.SelectNodes("/configuration/mappings/*");
                foreach (XmlNode mappingNode in mappingNodeList)
                {
                    Mapping mapping = new Mapping();
                    if (mappingNode.Attributes["type"] != null)
                    {
                        string objectType = mappingNode.Attributes["type"].InnerText;
                        if (!string.IsNullOrEmpty(objectType))
                        {
                            // An unresolvable type name yields null here instead of an exception,
                            // leaving the entry present but unmatchable.
                            mapping.ObjectType = Type.GetType(objectType);
                        }
                    }
                    if (mappingNode.Attributes["xpath"] != null)
                    {
                        mapping.ConfigurationXPath = mappingNode.Attributes["xpath"].InnerText;
                    }
                    // Entries are added even without a type or xpath, so the collection may hold
                    // incomplete mappings.
                    mappingCollection.Add(mapping);
                }
            }
        }

        #endregion private
    }
}
