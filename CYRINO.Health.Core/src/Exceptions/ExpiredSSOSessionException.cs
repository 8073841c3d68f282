/*
 * Exception for an expired SSO session, with parameterless, message and
 * message-plus-inner-exception constructors.
 */
using System;

namespace CYRINO.Health.Core.Exceptions
{
    public class ExpiredSSOSessionException : Exception
    {
        public ExpiredSSOSessionException()
        {
        }

        public ExpiredSSOSessionException(string message)
            : base(message)
        {
        }

        public ExpiredSSOSessionException(string message, Exception inner)
            : base(message, inner)
        {
        }
    }
}
