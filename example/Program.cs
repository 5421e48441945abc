/*
 * Builds a Unity container that maps the configuration and persistence services. It then takes one
 * note per command-line argument through save, get, list, filtered list, refresh and delete,
 * printing each result. The notes list keeps the saved objects, so each later step works on the
 * same instances and their Ids. A final raw count goes through the connection of the
 * HibernateProvider the container resolves. With no arguments the loops do nothing, and only the
 * two lists and the count are printed.
 */
using System;
using System.Collections.Generic;
using System.Data;

using Unity;

using Jaltarix.ConfigurationService;
using Jaltarix.PersistenceService;
using Jaltarix.PersistenceService.Providers;

namespace Jaltarix.Example
{
    /// <summary>
    /// Stores one note per command-line argument and runs each job of the persistence service on them.
    /// </summary>
    public static class Program
    {
        #region Fields

        /// <summary>
        /// A fixed HQL text: the notes whose text starts with an A, by text.
        /// </summary>
        public const string NotesStartingWithA = "from Note note where upper(note.Text) like 'A%' order by note.Text";

        #endregion

        #region Public Methods

        /// <summary>
        /// Registers the services as a caller of the back end does.
        /// </summary>
        /// <returns>The container that resolves <see cref="IPersistenceService"/></returns>
        public static IUnityContainer CreateContainer()
        {
            IUnityContainer container = new UnityContainer();
            container.RegisterType<IConfigurationService, ConfigurationService.ConfigurationService>();
            // As a singleton, every Resolve of IPersistenceService on this container returns one
            // shared PersistenceServiceBase, while ConfigurationService is registered without a
            // lifetime and so is built anew on each resolution.
            container.RegisterSingleton<IPersistenceService, PersistenceServiceBase>();
            return container;
        }

        public static void Main(string[] args)
        {
            IUnityContainer container = CreateContainer();
            IPersistenceService persistence = container.Resolve<IPersistenceService>();

            List<Note> notes = new List<Note>();
            foreach (string text in args)
            {
                Note note = new Note { Text = text };
                persistence.Save(note);
                notes.Add(note);
                Console.WriteLine("Save: note {0} '{1}'", note.Id, note.Text);
            }
            foreach (Note note in notes)
            {
                Console.WriteLine("Get {0}: '{1}'", note.Id, persistence.Get<Note>(note.Id).Text);
            }
            Console.WriteLine("GetList: {0}", Describe(persistence.GetList<Note>()));
            Console.WriteLine("GetList with HqlFilter: {0}", Describe(persistence.GetList<Note>(new HqlFilter(NotesStartingWithA))));
            foreach (Note note in notes)
            {
                // The text changes in memory only and is never passed to Save, so the printed
                // value shows whether Refresh brought back the stored text.
                note.Text = "unsaved change";
                persistence.Refresh(note);
                Console.WriteLine("Refresh {0}: '{1}'", note.Id, note.Text);
            }
            foreach (Note note in notes)
            {
                persistence.Delete(note);
                // Get runs again after Delete, and the line prints null once nothing is stored
                // under that Id.
                Console.WriteLine("Delete {0}: Get returns {1}", note.Id, persistence.Get<Note>(note.Id) == null ? "null" : "the note");
            }

            // CreateContainer does not register HibernateProvider, so Unity builds the concrete
            // class itself when it is resolved here.
            HibernateProvider provider = container.Resolve<HibernateProvider>();
            using (IDbConnection connection = provider.OpenConnection())
            using (IDbCommand command = connection.CreateCommand())
            {
                // The count covers every row of the note table, including rows that this run did
                // not save.
                command.CommandText = "select count(*) from note";
                Console.WriteLine("OpenConnection: {0} notes stored", command.ExecuteScalar());
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Joins the notes into one line with the count in front; for example, Ids 1 and 2 with
        /// texts Ann and Bob give 2 notes [1 'Ann', 2 'Bob'], and an empty list gives 0 notes [].
        /// </summary>
        static string Describe(IList<Note> notes)
        {
            List<string> items = new List<string>();
            foreach (Note note in notes)
            {
                items.Add(string.Format("{0} '{1}'", note.Id, note.Text));
            }
            return string.Format("{0} notes [{1}]", notes.Count, string.Join(", ", items));
        }

        #endregion
    }
}
