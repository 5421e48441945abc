using System;
using System.Collections.Generic;
using System.Data;
using System.Xml;
using System.Collections;

using NHibernate;
using NHibernate.Cfg;

using Unity;

using Jaltarix.ConfigurationService;

namespace Jaltarix.PersistenceService.Providers
{
	/// <summary>
	/// Description of HibernateProvider.
	/// </summary>
	public class HibernateProvider : IProvider
	{
        #region Fields

        ISessionFactory sessionFactory;

        #endregion

        #region Injections

        [Dependency]
        public IConfigurationService ConfigurationService { get; set;}

        #endregion

        #region Properties

        HibernateConfiguration configuration;

        HibernateConfiguration Configuration
        {
            get
            {
                if (configuration==null)
                {
                    configuration = this.ConfigurationService.GetConfiguration<HibernateConfiguration>();
                }
                return configuration;
            }
        }

        #endregion

        #region Implementation of IProvider

        /// <summary>
        /// Retrieves object instance by specified id from database.
        /// </summary>
        /// <param name="id">Instance id.</param>
        /// <typeparam name="T">The type of the returned object.</typeparam>
        /// <returns></returns>
        public T Get<T>(long id)
        {
            T result;
            // Every call opens and disposes its own session, so returned objects are detached and
            // lazy associations cannot load afterwards.
            using (ISession session = GetSession())
            {
                // Returns default(T), null for reference types, when no row has that id.
                result = session.Get<T>(id);
            }
            return result;
        }

        /// <summary>
        /// Queries database for all object instances.
        /// </summary>
        /// <typeparam name="T">The type of the instances.</typeparam>
        /// <returns></returns>
        public IList<T> GetList<T>()
        {
            // A null filter selects every row of the mapped type through a criteria query.
            return this.GetList<T>(null);
        }

        /// <summary>
        /// Queries database for all object instances that match the specified filter expressions.
        /// </summary>
        /// <param name="filter">The <see cref="Filter"/> object with filter expressions.</param>
        /// <typeparam name="T">The type of the instances.</typeparam>
        /// <returns></returns>
        public IList<T> GetList<T>(Filter filter)
        {
            IList<T> result = null;
            using (ISession session = GetSession())
            {
                if (filter == null)
                {
                    result = session.CreateCriteria(typeof(T)).List<T>();
                }
                else
                {
                    IQuery query = session.CreateQuery(filter.FilterText);
                    // The query text decides what is returned, so its result rows must be castable
                    // to T.
                    result = query.List<T>();
                }
            }
            return result;
        }

        /// <summary>
        /// Refreshes the specified persisted object.
        /// </summary>
        /// <param name="entity">The persisted object instance to refresh.</param>
        public void Refresh(object entity)
        {
            if (entity == null)
            {
                throw new ArgumentNullException("entity");
            }
            using (ISession session = GetSession())
            {
                // Refresh needs the entity in this new session; an instance from another session
                // may be rejected by NHibernate.
                session.Refresh(entity);
            }
        }

        /// <summary>
        /// Saves the specified object instance.
        /// </summary>
        /// <param name="entity">The object instance to save.</param>
        public void Save(object entity)
        {
            if (entity == null)
            {
                throw new ArgumentNullException("entity");
            }
            using (ISession session = GetSession())
            {
                // Inserts when the entity looks transient and updates otherwise, as NHibernate
                // judges by its identifier.
                session.SaveOrUpdate(entity);
                // An explicit flush is required because the session uses FlushMode.Commit and no
                // transaction is committed, so without it the changes would never be written.
                Flush(session);
            }
        }

        /// <summary>
        /// Deletes the specified object instance.
        /// </summary>
        /// <param name="entity">The object instance to delete.</param>
        public void Delete(object entity)
        {
            if (entity == null)
            {
                throw new ArgumentNullException("entity");
            }
            using (ISession session = GetSession())
            {
                session.Delete(entity);
                Flush(session);
            }
        }

        #endregion

        #region ADO.NET

        /// <summary>
        /// Acquires a connection from the provider and returns it. 
        /// </summary>
        /// <returns>Open database connection</returns>
        public IDbConnection OpenConnection()
        {
            // The session factory is built lazily on first use; concurrent first calls may each
            // build one.
            if (sessionFactory==null)
            {
                BuildProvider();
            }
            // The connection comes straight from NHibernate's connection provider, so the caller
            // owns it and must close it.
            IDbConnection result = ((NHibernate.Engine.ISessionFactoryImplementor)sessionFactory).ConnectionProvider.GetConnection();
            if (result.State!=ConnectionState.Open)
            {
                result.Open();
            }
            return result;
        }

        #endregion

        #region Private Methods

        void Flush(ISession session)
        {
            session.Flush();
        }

        Configuration nHibernateConfiguration;

        void BuildProvider()
        {
            nHibernateConfiguration = new Configuration();
            XmlReaderSettings settings = new XmlReaderSettings();
            settings.ConformanceLevel = ConformanceLevel.Auto;
            // The settings element is re-read from its outer XML so NHibernate can parse it as a
            // standalone fragment.
            using (XmlTextReader stringReader = new XmlTextReader(Configuration.HibernateSettings.OuterXml, XmlNodeType.Element, null))
            {
                // Disables external entity and DTD resolution while parsing the configuration XML.
                stringReader.XmlResolver = null;
                using (XmlReader reader = XmlReader.Create(stringReader, settings))
                {
                    nHibernateConfiguration.Configure(reader);
                }
            }
            // Building the factory validates the mappings, so configuration errors surface on the
            // first database call.
            sessionFactory = nHibernateConfiguration.BuildSessionFactory();//gets the session factory
        }

        ISession GetSession()
        {
            if (sessionFactory==null)
            {
                BuildProvider();
            }
            // The session opens its own connection from the factory and closes it when disposed.
            ISession result = sessionFactory.OpenSession();
            // With Commit mode NHibernate flushes only on transaction commit or an explicit Flush,
            // which is why Save and Delete call Flush themselves.
            result.FlushMode = FlushMode.Commit;
            return result;
        }

        #endregion
    }
}
