/*
 * Console check of the LordeRio.Classes file operations and icons on one path, printing each job's
 * result or the exception it threw. The jobs depend on each other in order: the copy made by Copy
 * is what Move moves, and the moved file is what GetLargeIcon and Delete use, so an early failure
 * makes the later jobs report errors too.
 */
using System;
using System.IO;
using LordeRio.Classes;

namespace LordeRio.Example
{
    /// <summary>
    /// Runs the library's jobs on one file: Example.exe PATH
    /// </summary>
    static class Program
    {
        /// <summary>
        /// Catching every exception lets one failed job print a line such as "Move threw
        /// IOException: ..." and the rest still run.
        /// </summary>
        static void Try(string Job, Func<object> Call)
        {
            try
            {
                Console.WriteLine(Job + ": " + Call());
            }
            catch (Exception ex)
            {
                Console.WriteLine(Job + " threw " + ex.GetType().Name + ": " + ex.Message);
            }
        }

        static int Main(string[] args)
        {
            if (args.Length != 1)
            {
                Console.WriteLine("usage: Example.exe PATH");
                return 1;
            }
            // A full path makes the .copy and .moved names land in the same folder as the input.
            string Filename = Path.GetFullPath(args[0]);
            string CopyName = Filename + ".copy";
            string MovedName = Filename + ".moved";

            Try("Copy", () => { FileOperation.Copy(Filename, CopyName); return "copy exists: " + File.Exists(CopyName); });
            Try("Move", () => { FileOperation.Move(CopyName, MovedName); return "copy exists: " + File.Exists(CopyName) + ", moved exists: " + File.Exists(MovedName); });
            Try("GetSmallIcon", () => FileIcon.GetSmallIcon(Filename).Size);
            Try("GetLargeIcon", () => FileIcon.GetLargeIcon(MovedName).Size);
            Try("Open", () => { FileOperation.Open(Filename); return "done"; });
            Try("Properties", () => { FileOperation.Properties(Filename); return "done"; });
            Try("Delete", () => { FileOperation.Delete(MovedName); return "moved exists: " + File.Exists(MovedName); });
            return 0;
        }
    }
}
