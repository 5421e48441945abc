namespace Jaltarix.PersistenceService
{
    /// <summary>
    /// This generic class provides a basic way to store filters
    /// constructed with HQL language - NHibernate specific.
    /// Extend this class to provide information about full path for
    /// IProvider interaction (i.e. location of a property, relative to a mapped class)
    /// </summary>
    public abstract class Filter
    {
        /// <summary>
        /// Passed unchanged to the provider; for the NHibernate provider it is an HQL query string.
        /// </summary>
        public string FilterText { get; set; }

        public Filter(string filterText)
        {
            FilterText = filterText;
        }
    }
}
