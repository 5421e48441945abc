using System.Linq;

namespace Jaltarix.ConfigurationService
{
    /// <summary>
    /// Service used to get configuration files
    /// </summary>
    public interface IConfigurationService
    {
        /// <summary>
        /// Gets the configuration.
        /// </summary>
        /// <typeparam name="T">The type of configuration object to return</typeparam>
        /// <returns>The object deserialized from file with the type</returns>
        T GetConfiguration<T>(); 
    }
}
