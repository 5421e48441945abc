namespace Jaltarix.ConfigurationService
{
    /// <summary>
    /// Gets the configuration object
    /// </summary>
    public class ConfigurationService : IConfigurationService
    {
        /// <summary>
        /// Initializes a new instance of the ConfigurationService class
        /// </summary>
        public ConfigurationService()
        {
        }

        /// <summary>
        /// Gets the configuration.
        /// </summary>
        /// <typeparam name="T">The type of configuration object to return</typeparam>
        /// <returns>The configuration instance of type T</returns>
        public T GetConfiguration<T>()
        {
            // A new creator per call keeps no state; the mapping and document caches live in the
            // static readers.
            return new ConfigurationInstanceCreator().GetConfiguration<T>();
        }
    }
}
