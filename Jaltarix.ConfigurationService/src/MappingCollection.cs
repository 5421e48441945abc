using System.Collections.Generic;

namespace Jaltarix.ConfigurationService
{
    /// <summary>
    /// Represents a collection of <see cref=" Jaltarix.ConfigurationService.Mapping"/>
    /// </summary>
    internal sealed class MappingCollection : List<Mapping>
    {
        /// <summary>
        /// Initializes a new instance of the MappingCollection class
        /// </summary>
        public MappingCollection()
        {
        }
    }
}
