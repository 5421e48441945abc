using System;

namespace Jaltarix.ConfigurationService
{
    /// <summary>
    /// Represents a mapping between an object and it's xpath.
    /// </summary>
    internal sealed class Mapping
    {
        /// <summary>
        /// Initializes a new instance of the Mapping class.
        /// </summary>
        public Mapping()
        {
        }

        /// <summary>
        /// Gets or sets the type of the mapping item
        /// </summary>
        /// <value>The type of the mapping item</value>
        public Type ObjectType { get; set; }

        /// <summary>
        /// Gets or sets the Xpath associated to the type.
        /// </summary>
        /// <value>The xpath for the configuration</value>
        public string ConfigurationXPath { get; set; }
    }
}
