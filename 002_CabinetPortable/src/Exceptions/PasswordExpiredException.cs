/*
 * Exception type for an expired password, deriving straight from Exception and offering the usual
 * empty, message and message-with-inner constructors.
 */
using System;

namespace Cabinet.Portable.Exceptions
{
    public class PasswordExpiredException : Exception
    {
        public PasswordExpiredException()
        {
        }

        public PasswordExpiredException(String message)
            : base(message)
        {
        }

        public PasswordExpiredException(String message, Exception inner)
            : base(message, inner)
        {
        }
    }
}
