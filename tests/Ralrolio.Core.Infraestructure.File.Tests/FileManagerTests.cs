/*
 * Tests FileManager over a FolderStoreKeeper rooted in a fresh temporary folder: storing bytes and
 * reading them back, deleting, and the exceptions for missing or duplicate files. Each test sets
 * the static keeper first, so every later call goes to that folder.
 */
using Ralrolio.Core.Infraestructure.File.Exceptions;
using Ralrolio.Core.Infraestructure.File.Interfaces;
using Ralrolio.Core.Infraestructure.File.StoreKeepers;
using System;
using System.IO;
using Xunit;

namespace Ralrolio.Core.Infraestructure.File.Tests
{
    // FileManager is static: every test that sets its keeper stays in this class, so none run in parallel.
    public class FileManagerTests : IDisposable
    {
        /// <summary>
        /// Each test instance gets its own folder, and it is not created here, so the first AddFile
        /// must create it.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());

        /// <summary>
        /// xUnit builds a new instance for each test and disposes it afterward, which removes the
        /// folder and its contents.
        /// </summary>
        public void Dispose()
        {
            if (Directory.Exists(folder))
                Directory.Delete(folder, true);
        }

        [Theory]
        [InlineData("")]
        [InlineData("/")]
        public void AddFile_MakesFolderAndStoresFileInIt_GetFileGivesSameBytes(string trailingSeparator)
        {
            byte[] bytes = { 1, 2, 3, 250 };
            FileManager.SetStoreKeeper(new FolderStoreKeeper(folder + trailingSeparator.Replace('/', Path.DirectorySeparatorChar)));

            Guid id = FileManager.AddFile(new MemoryStream(bytes), ".bin");

            Assert.True(System.IO.File.Exists(Path.Combine(folder, id + ".bin")));
            Assert.Equal(bytes, FileManager.GetFile(id, ".bin").ToArray());
        }

        [Fact]
        public void DeleteFile_RemovesFile_ThenGetFileThrows()
        {
            FileManager.SetStoreKeeper(new FolderStoreKeeper(folder));
            Guid id = FileManager.AddFile(new MemoryStream(new byte[] { 7 }));

            FileManager.DeleteFile(id);

            Assert.Empty(Directory.GetFiles(folder));
            Assert.Throws<Exceptions.FileNotFoundException>(() => FileManager.GetFile(id));
        }

        [Fact]
        public void MissingOrAlreadyStoredFile_Throws()
        {
            IFileStoreKeeper keeper = new FolderStoreKeeper(folder);
            FileManager.SetStoreKeeper(keeper);
            Guid id = Guid.NewGuid();

            Assert.Throws<Exceptions.FileNotFoundException>(() => FileManager.GetFile(id, ".txt"));
            // DeleteFile on a missing file raises System.IO.FileNotFoundException, not the
            // library's own type that GetFile throws.
            Assert.Throws<System.IO.FileNotFoundException>(() => FileManager.DeleteFile(id, ".txt"));

            keeper.AddFile(id, new MemoryStream(new byte[] { 1 }), ".txt");
            // A second add under the same id and extension is rejected.
            Assert.Throws<FileAlreadyExistsException>(() => keeper.AddFile(id, new MemoryStream(new byte[] { 2 }), ".txt"));
        }
    }
}
