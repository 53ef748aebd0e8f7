/*
 * The library's own not-found type, separate from System.IO.FileNotFoundException; the tests
 * expect it from GetFile.
 */
using System;

namespace Ralrolio.Core.Infraestructure.File.Exceptions
{
    public class FileNotFoundException : Exception
    {
        public FileNotFoundException(string message)
            : base(message)
        {
        }

        public FileNotFoundException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
