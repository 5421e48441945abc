using System.Collections.Generic;

namespace Jaltarix.PersistenceService
{
	/// <summary>
	/// The contract of the PersistenceService
	/// </summary>
	public interface IPersistenceService
	{
        /// <summary>
        /// Gets an object instance with the specified key.
        /// </summary>
        /// <param name="id">The object primary key.</param>
        /// <typeparam name="T">The type of the returned object.</typeparam>
        /// <returns></returns>
        T Get<T>(long id);

        /// <summary>
        /// Gets all object instances.
        /// </summary>
        /// <typeparam name="T">The type of the objects.</typeparam>
        /// <returns></returns>
        IList<T> GetList<T>();

        /// <summary>
        /// Gets all object instance that match the specified filter expressions.
        /// </summary>
        /// <param name="filter">The <see cref="Filter"/> object with the filter expressions.</param>
        /// <typeparam name="T">The type of the returned objects.</typeparam>
        /// <returns></returns>
        IList<T> GetList<T>(Filter filter);

        /// <summary>
        /// Refreshes the specified object object inastance.
        /// </summary>
        /// <param name="entity">The object instance to refresh.</param>
        void Refresh(object entity);

        /// <summary>
        /// Saves the sppecified object instance.
        /// </summary>
        /// <param name="entity">The object isntance to save.</param>
        void Save(object entity);

        /// <summary>
        /// Deletes the specified object instance.
        /// </summary>
        /// <param name="entity">The object instance to delete.</param>
        void Delete(object entity);
	}
}
