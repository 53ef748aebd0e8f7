/*
 * Stores each file as a single disk file in one directory, named from its Guid and extension.
 * AddFile creates the directory when needed and refuses to overwrite an existing file, while
 * GetFile and DeleteFile check that the file exists first and throw if it is missing. Filesystem
 * errors raised in the private helpers are rethrown as the library's own FileNotFoundException and
 * SecurityException, with the original kept as the inner exception.
 */
using Ralrolio.Core.Infraestructure.File.Exceptions;
using Ralrolio.Core.Infraestructure.File.Interfaces;
using System;
using System.IO;
using System.Text;
using FileNotFoundException = Ralrolio.Core.Infraestructure.File.Exceptions.FileNotFoundException;

namespace Ralrolio.Core.Infraestructure.File.StoreKeepers
{
    public class FolderStoreKeeper : IFileStoreKeeper
    {
        /// <summary>
        /// Root folder for all files, set once in the constructor and not checked until first use.
        /// </summary>
        private string ResourceDirectory { get; set; }


        public FolderStoreKeeper(string resourceDirectory)
        {
            ResourceDirectory = resourceDirectory;
        }

        public void AddFile(Guid idUnique, MemoryStream memoryStream, string extension = ".dat")
        {
            // Only adding creates the directory; reading or deleting from a missing directory ends
            // in the not-found branch.
            CheckDirectoriesExists();

            string filename = GetFullFileName(idUnique, extension);

            WriteFileToFolder(filename, memoryStream);
        }

        public MemoryStream GetFile(Guid idUnique, string extension = ".dat")
        {
            string filename = GetFullFileName(idUnique, extension);

            // A missing file surfaces as the library's FileNotFoundException carrying the full
            // path.
            if (System.IO.File.Exists(filename))
                return GetFileFromFolder(filename);
            else
                throw new FileNotFoundException(filename);
        }

        public void DeleteFile(Guid idUnique, string extension = ".dat")
        {
            string filename = GetFullFileName(idUnique, extension);

            // Unlike GetFile, a missing file here raises System.IO.FileNotFoundException, not the
            // library's own type.
            if (System.IO.File.Exists(filename))
                DeleteFileFromFolder(filename);
            else
                throw new System.IO.FileNotFoundException(filename);

        }

        /// <summary>
        /// Joins directory and name with exactly one separator: with '/' as the separator, both
        /// "/data" and "/data/" plus Guid g and ".dat" give "/data/g.dat". The extension is
        /// appended verbatim, so it needs its own dot.
        /// </summary>
        private string GetFullFileName(Guid idUnique, string extension = ".dat")
        {
            if (ResourceDirectory.EndsWith(Path.DirectorySeparatorChar))
                return new StringBuilder(ResourceDirectory).Append(idUnique.ToString() + extension).ToString();
            else
                return new StringBuilder(ResourceDirectory).Append(Path.DirectorySeparatorChar + idUnique.ToString() + extension).ToString();
        }

        private void CheckDirectoriesExists()
        {
            try
            {
                // CreateDirectory also builds any missing parent folders.
                if (!Directory.Exists(ResourceDirectory))
                    Directory.CreateDirectory(ResourceDirectory);
            }
            catch (DirectoryNotFoundException ex)
            {
                throw new FileNotFoundException(ResourceDirectory, ex);
            }
            catch (System.Security.SecurityException ex)
            {
                throw new SecurityException(ex.Message, ex);
            }
        }

        private static void WriteFileToFolder(string filename, MemoryStream memoryStream)
        {
            try
            {
                // Existing files are never overwritten; FileAlreadyExistsException is not caught
                // below, so it reaches the caller unwrapped.
                if (System.IO.File.Exists(filename))
                    throw new FileAlreadyExistsException(filename);

                var file = System.IO.File.Create(filename);
                // ToArray copies the whole stream contents from offset 0, whatever the stream's
                // Position is.
                file.Write(memoryStream.ToArray(), 0, memoryStream.ToArray().Length);
                file.Close();
            }
            catch (System.IO.FileNotFoundException ex)
            {
                throw new FileNotFoundException(filename, ex);
            }
            catch (DirectoryNotFoundException ex)
            {
                throw new FileNotFoundException(filename, ex);
            }
            catch (System.Security.SecurityException ex)
            {
                throw new SecurityException(ex.Message, ex);
            }
        }

        private static MemoryStream GetFileFromFolder(string filename)
        {
            MemoryStream result = null;
            FileStream fs = null;

            try
            {
                fs = System.IO.File.OpenRead(filename);
                // The buffer is sized to the whole file so the result holds its full contents, and
                // the returned stream starts at Position 0.
                byte[] bytes = new byte[fs.Length];

                fs.Read(bytes, 0, (int)fs.Length);
                result = new MemoryStream(bytes);
            }
            catch (System.IO.FileNotFoundException ex)
            {
                throw new FileNotFoundException(filename, ex);
            }
            catch (DirectoryNotFoundException ex)
            {
                throw new FileNotFoundException(filename, ex);
            }
            catch (System.Security.SecurityException ex)
            {
                throw new SecurityException(ex.Message, ex);
            }
            finally
            {
                // Runs whether or not reading threw, so the file handle is released on every path.
                if (fs != null)
                    fs.Close();
            }

            return result;
        }

        private static void DeleteFileFromFolder(string filename)
        {
            try
            {
                System.IO.File.Delete(filename);
            }
            catch (System.IO.FileNotFoundException ex)
            {
                throw new FileNotFoundException(filename, ex);
            }
            catch (DirectoryNotFoundException ex)
            {
                throw new FileNotFoundException(filename, ex);
            }
            catch (System.Security.SecurityException ex)
            {
                throw new SecurityException(ex.Message, ex);
            }
        }
    }
}
