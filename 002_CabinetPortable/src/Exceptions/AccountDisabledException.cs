/*
 * Exception type for a disabled account, deriving straight from Exception with the usual empty,
 * message and message-with-inner constructors.
 */
using System;

namespace Cabinet.Portable.Exceptions
{
    public class AccountDisabledException : Exception
    {
        public AccountDisabledException()
        {
        }

        public AccountDisabledException(String message)
            : base(message)
        {
        }

        public AccountDisabledException(String message, Exception inner)
            : base(message, inner)
        {
        }
    }
}
