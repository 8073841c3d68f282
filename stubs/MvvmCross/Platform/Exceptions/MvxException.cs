// Stands in for MvvmCross.Platform.Exceptions.MvxException: the exception MvvmCross throws for its own failures.
using System;

namespace MvvmCross.Platform.Exceptions
{
    public class MvxException : Exception
    {
        public MvxException(string message)
            : base(message)
        {
        }

        public MvxException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
