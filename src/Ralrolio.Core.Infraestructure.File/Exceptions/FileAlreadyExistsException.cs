/*
 * Thrown when a file with the same id and extension is already stored.
 */
using System;

namespace Ralrolio.Core.Infraestructure.File.Exceptions
{
    public class FileAlreadyExistsException : Exception
    {
        public FileAlreadyExistsException(string message)
            : base(message)
        {
        }
    }
}
