/*
 * Static entry point for storing, fetching and deleting byte streams through the one
 * IFileStoreKeeper set by SetStoreKeeper, which must run first. AddFile names each file with a
 * fresh Guid; callers keep that Guid and pass the same extension to read or delete the file later.
 */
using Ralrolio.Core.Infraestructure.File.Interfaces;
using System;
using System.IO;

namespace Ralrolio.Core.Infraestructure.File
{
    public static class FileManager
    {
        private static IFileStoreKeeper FileStoreKeeper { get; set; }

        public static void SetStoreKeeper(IFileStoreKeeper fileStoreKeeper)
        {
            FileStoreKeeper = fileStoreKeeper;
        }

        public static Guid AddFile(MemoryStream memoryStream, string extension = ".dat")
        {
            Guid idUnique = UniqueIdGenerator();
            FileStoreKeeper.AddFile(idUnique, memoryStream, extension);

            return idUnique;
        }

        public static MemoryStream GetFile(Guid idUnique, string extension = ".dat")
        {
            return FileStoreKeeper.GetFile(idUnique, extension);
        }

        public static void DeleteFile(Guid idUnique, string extension = ".dat")
        {
            FileStoreKeeper.DeleteFile(idUnique, extension);
        }

        private static Guid UniqueIdGenerator()
        {
            return Guid.NewGuid();
        }
    }
}
