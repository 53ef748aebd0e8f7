/*
 * Stores each file named after the first argument in the folder that argument names and prints its
 * new id, then reads each file back to report its size, and finally deletes them all.
 */
using Ralrolio.Core.Infraestructure.File;
using Ralrolio.Core.Infraestructure.File.StoreKeepers;
using System;
using System.IO;

namespace Example
{
    // Usage: dotnet run --project example -- <folder> <file>...
    public static class Program
    {
        public static void Main(string[] args)
        {
            FileManager.SetStoreKeeper(new FolderStoreKeeper(args[0]));
            var ids = new Guid[args.Length - 1];

            for (int i = 0; i < ids.Length; i++)
            {
                ids[i] = FileManager.AddFile(new MemoryStream(File.ReadAllBytes(args[i + 1])), Path.GetExtension(args[i + 1]));
                Console.WriteLine($"stored {args[i + 1]} as {ids[i]}");
            }

            for (int i = 0; i < ids.Length; i++)
                Console.WriteLine($"read {ids[i]}: {FileManager.GetFile(ids[i], Path.GetExtension(args[i + 1])).Length} bytes");

            for (int i = 0; i < ids.Length; i++)
                FileManager.DeleteFile(ids[i], Path.GetExtension(args[i + 1]));
        }
    }
}
