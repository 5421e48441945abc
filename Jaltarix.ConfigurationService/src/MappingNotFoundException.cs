using System;

namespace Jaltarix.ConfigurationService
{
    /// <summary>
    /// Thrown when Configuration.xml holds no mapping for the requested configuration type.
    /// </summary>
    public class MappingNotFoundException : Exception
    {
        public MappingNotFoundException(string message) : base(message)
        {
        }
    }
}
