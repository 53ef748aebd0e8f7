/*
 * Storage contract in which a file is addressed by its Guid plus extension, so both must match
 * across add, get and delete.
 */
using System;
using System.IO;

namespace Ralrolio.Core.Infraestructure.File.Interfaces
{
    public interface IFileStoreKeeper
    {
        void AddFile(Guid idUnique, MemoryStream memoryStream, string extension = ".dat");

        MemoryStream GetFile(Guid idUnique, string extension = ".dat");

        void DeleteFile(Guid idUnique, string extension = ".dat");
    }
}
