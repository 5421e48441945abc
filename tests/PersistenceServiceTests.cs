/*
 * Checks each persistence operation against the database through the same container the example
 * builds. xUnit makes a new class instance for each test, so every test gets its own savedNotes
 * list. The static Container and its singleton IPersistenceService are shared by all tests of the
 * class. Dispose runs after each test and removes what that test saved and left stored. Only the
 * last test builds a container of its own, so its override stays out of the shared one.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

using Unity;
using Xunit;

using Jaltarix.ConfigurationService;
using Jaltarix.Example;
using Jaltarix.PersistenceService;
using Jaltarix.PersistenceService.Providers;

namespace Jaltarix.Tests
{
    /// <summary>
    /// Runs each job of the persistence service on PostgreSQL, through the container the example builds.
    /// </summary>
    public class PersistenceServiceTests : IDisposable
    {
        /// <summary>
        /// Being static, the container is built once and shared by every test instance of the
        /// class.
        /// </summary>
        static readonly IUnityContainer Container = Program.CreateContainer();

        readonly IPersistenceService persistence = Container.Resolve<IPersistenceService>();

        readonly List<Note> savedNotes = new List<Note>();

        Note SavedNote(string text)
        {
            // The Guid suffix makes each text unique, so rows left by other tests or runs cannot
            // satisfy an assertion. It keeps the given prefix, so a note made from Alice still
            // starts with A.
            Note note = new Note { Text = text + " " + Guid.NewGuid() };
            persistence.Save(note);
            // Recorded before any assertion runs, so Dispose removes the note even when the test
            // fails afterwards.
            savedNotes.Add(note);
            return note;
        }

        /// <summary>
        /// Deletes the notes a test saved and left stored.
        /// </summary>
        public void Dispose()
        {
            foreach (Note note in savedNotes)
            {
                // This skips notes that the test has already deleted itself, as
                // DeleteRemovesTheNote does.
                if (persistence.Get<Note>(note.Id) != null)
                {
                    persistence.Delete(note);
                }
            }
        }

        [Fact]
        public void SaveThenGetReturnsTheStoredNote()
        {
            Note note = SavedNote("saved");

            Assert.Equal(note.Text, persistence.Get<Note>(note.Id).Text);
        }

        [Fact]
        public void GetListReturnsEverySavedNote()
        {
            Note first = SavedNote("first");
            Note second = SavedNote("second");

            // Only containment is checked, because the table may hold other notes besides these
            // two.
            long[] ids = persistence.GetList<Note>().Select(note => note.Id).ToArray();

            Assert.Contains(first.Id, ids);
            Assert.Contains(second.Id, ids);
        }

        [Fact]
        public void GetListWithAnHqlFilterReturnsOnlyTheMatchingNotes()
        {
            Note matching = SavedNote("Alice");
            Note other = SavedNote("Bob");

            // The query upper-cases the text before matching, so the Alice note matches the A
            // prefix and the Bob note does not.
            long[] ids = persistence.GetList<Note>(new HqlFilter(Program.NotesStartingWithA)).Select(note => note.Id).ToArray();

            Assert.Contains(matching.Id, ids);
            Assert.DoesNotContain(other.Id, ids);
        }

        [Fact]
        public void RefreshReplacesAnUnsavedChangeWithTheStoredValue()
        {
            Note note = SavedNote("stored");
            string stored = note.Text;
            note.Text = "unsaved change";

            persistence.Refresh(note);

            Assert.Equal(stored, note.Text);
        }

        [Fact]
        public void DeleteRemovesTheNote()
        {
            Note note = SavedNote("deleted");

            persistence.Delete(note);

            Assert.Null(persistence.Get<Note>(note.Id));
        }

        [Fact]
        public void OpenConnectionReadsThroughTheProvidersConnection()
        {
            Note note = SavedNote("read");
            // The stored row is read directly through a connection of its own rather than through
            // Get, so the assertion checks the table contents.
            using (IDbConnection connection = Container.Resolve<HibernateProvider>().OpenConnection())
            using (IDbCommand command = connection.CreateCommand())
            {
                command.CommandText = "select text from note where id = @id";
                IDbDataParameter id = command.CreateParameter();
                id.ParameterName = "id";
                id.Value = note.Id;
                command.Parameters.Add(id);

                Assert.Equal(note.Text, command.ExecuteScalar());
            }
        }

        [Fact]
        public void NullEntitiesAreRefused()
        {
            Assert.Throws<ArgumentNullException>(() => persistence.Save(null));
            Assert.Throws<ArgumentNullException>(() => persistence.Refresh(null));
            Assert.Throws<ArgumentNullException>(() => persistence.Delete(null));
        }

        [Fact]
        public void MoreOperationsThanConnectionSlotsAllSucceed()
        {
            Note note = SavedNote("many");

            // Get is repeated 150 times on one note, and the test fails at the first call that
            // returns null.
            for (int i = 0; i < 150; i++)
            {
                Assert.NotNull(persistence.Get<Note>(note.Id));
            }
        }

        [Fact]
        public void AnEmptyProviderListFailsTheResolution()
        {
            // A fresh container keeps the override below out of the static Container that the
            // other tests use.
            IUnityContainer container = Program.CreateContainer();
            // Registering an instance replaces, in this container only, the ConfigurationService
            // type mapping for IConfigurationService.
            container.RegisterInstance<IConfigurationService>(new EmptyProvidersConfigurationService());

            ResolutionFailedException failure = Assert.Throws<ResolutionFailedException>(() => container.Resolve<IPersistenceService>());

            // Unity wraps the exception thrown while it builds the service, so GetBaseException
            // reaches the innermost one.
            Assert.IsType<NoProvidersLoadedException>(failure.GetBaseException());
        }

        /// <summary>
        /// Hands the persistence service a configuration whose Providers list is empty.
        /// </summary>
        class EmptyProvidersConfigurationService : IConfigurationService
        {
            public T GetConfiguration<T>()
            {
                // The cast through object compiles for any T, but if any type other than
                // PersistenceServiceConfiguration is requested, it throws InvalidCastException at
                // run time.
                return (T)(object)new PersistenceServiceConfiguration();
            }
        }
    }
}
