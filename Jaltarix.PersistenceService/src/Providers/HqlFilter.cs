using Jaltarix.PersistenceService;

namespace Jaltarix.PersistenceService.Providers
{
    /// <summary>
    /// This generic class provides a basic way to store filters
    /// constructed with HQL language - NHibernate specific.
    /// Extend this class to provide information about full path for
    /// IProvider interaction (i.e. location of a property, relative to a mapped class)
    /// </summary>
    public class HqlFilter : Filter
    {
        /// <summary>
        /// Wraps an HQL query string for HibernateProvider.GetList, which runs it through
        /// session.CreateQuery.
        /// </summary>
        public HqlFilter(string filterText) : base(filterText)
        { }
    }
}
