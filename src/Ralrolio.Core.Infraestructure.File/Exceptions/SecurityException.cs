/*
 * An exception that carries a message and an inner exception, both required by its constructor.
 */
using System;

namespace Ralrolio.Core.Infraestructure.File.Exceptions
{
    public class SecurityException : Exception
    {
        public SecurityException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
