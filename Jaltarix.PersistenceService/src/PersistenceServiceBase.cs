using System;
using System.Collections.Generic;

using Jaltarix.PersistenceService;
using Jaltarix.ConfigurationService;

using Unity;

namespace Jaltarix.PersistenceService
{
	/// <summary>
	/// Description of PersistenceService.
	/// </summary>
	public class PersistenceServiceBase : IPersistenceService
	{
        #region Injections

        IConfigurationService configurationService;

        [Dependency]
        public IUnityContainer UnityContainer { get; set; }

        [Dependency]
        public IConfigurationService ConfigurationService 
        {
            get{return this.configurationService;}
            set
            {
                this.configurationService = value;
                // Providers are loaded as soon as the configuration service is set, so the
                // container must already be assigned; UnityContainer has to be injected before
                // this property.
                BuildUp();
            }
        }

        #endregion

        #region Properties

        PersistenceServiceConfiguration configuration;

        PersistenceServiceConfiguration Configuration
        {
            get
            {
                if (configuration == null)
                {
                    configuration = this.ConfigurationService.GetConfiguration<PersistenceServiceConfiguration>();
                }
                return configuration;
            }
        }

        /// <summary>
        /// The first successfully resolved provider serves every operation; any further providers
        /// are loaded but never consulted here.
        /// </summary>
        IProvider MainProvider
        {
            get
            {
                // Throws ArgumentOutOfRangeException if no configured type resolved to an
                // IProvider, since BuildUp silently skips those.
                return this.providers[0];
            }
        }

        #endregion

        #region Fields

        List<IProvider> providers = new List<IProvider>();

        #endregion

        /// <summary>
        /// Gets an object instance with the specified key.
        /// </summary>
        /// <param name="id">The object primary key.</param>
        /// <typeparam name="T">The type of the returned object.</typeparam>
        /// <returns></returns>
        public T Get<T>(long id)
        {
            return MainProvider.Get<T>(id);
        }

        /// <summary>
        /// Gets all object instances.
        /// </summary>
        /// <typeparam name="T">The type of the objects.</typeparam>
        /// <returns></returns>
        public IList<T> GetList<T>()
        {
            return MainProvider.GetList<T>();
        }

        /// <summary>
        /// Gets all object instance that match the specified filter expressions.
        /// </summary>
        /// <param name="filter">The <see cref="Filter"/> object with the filter expressions.</param>
        /// <typeparam name="T">The type of the returned objects.</typeparam>
        /// <returns></returns>
        public IList<T> GetList<T>(Filter filter)
        {
            return MainProvider.GetList<T>(filter);
        }

        /// <summary>
        /// Refreshes the specified object object inastance.
        /// </summary>
        /// <param name="entity">The object instance to refresh.</param>
        public void Refresh(object entity)
        {
            MainProvider.Refresh(entity);
        }

        /// <summary>
        /// Saves the sppecified object instance.
        /// </summary>
        /// <param name="entity">The object isntance to save.</param>
        public void Save(object entity)
        {
            MainProvider.Save(entity);
        }

        /// <summary>
        /// Deletes the specified object instance.
        /// </summary>
        /// <param name="entity">The object instance to delete.</param>
        public void Delete(object entity)
        {
            MainProvider.Delete(entity);
        }

        #region Private Methods

        /// <summary>
        /// Each call appends to the provider list rather than replacing it, so setting
        /// ConfigurationService twice loads every provider twice.
        /// </summary>
        void BuildUp()
        {
            // Throws when the configured list is null or empty; a non-empty list whose entries all
            // fail to resolve does not throw here.
            if (Configuration.Providers != null && Configuration.Providers.Count > 0)
            {
                foreach (string providerTypeName in Configuration.Providers)
                {
                    // Type.GetType returns null for a name it cannot find, so names outside the
                    // calling assembly or mscorlib must be assembly-qualified; such an entry is skipped.
                    Type providerType = Type.GetType(providerTypeName);
                    object instance = providerType == null ? null : UnityContainer.Resolve(providerType);
                    if (instance != null && instance is IProvider)
                    {
                        IProvider provider = instance as IProvider;
                        // Resolved instances are built up again so their Dependency properties,
                        // such as ConfigurationService, are filled in.
                        UnityContainer.BuildUp<IProvider>(provider);
                        providers.Add(provider);
                    }
                }
            }
            else
            {
                throw new NoProvidersLoadedException();
            }
        }

        #endregion
	}
}
