/*
 * Defines an exception that adds no state of its own; each constructor only forwards its arguments
 * to the matching Exception constructor.
 */
using System;
using System.Runtime.Serialization;

namespace Jaltarix.PersistenceService
{
    public class NoProvidersLoadedException : Exception
    {
        public NoProvidersLoadedException()
        {
        }

        public NoProvidersLoadedException(string message) : base(message)
        {
        }

        public NoProvidersLoadedException(string message, Exception innerException) : base(message, innerException)
        {
        }

        /// <summary>
        /// Lets the runtime rebuild the message and inner exception from serialized data when an
        /// instance is deserialized.
        /// </summary>
        protected NoProvidersLoadedException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
