/*
 * Exception for server-side failures; it always needs a message and can wrap an inner exception.
 */
using System;


namespace CYRINO.Health.Core.Exceptions
{
    public class InternalServerException : Exception
    {
        public InternalServerException(string message) : base(message)
        {
        }

        public InternalServerException(string message, Exception inner)
            : base(message, inner)
        {
        }
    }
}
