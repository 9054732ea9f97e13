// A replacement for SevenZipSharp, which no package registry here serves. It holds only the members
// that the updater's MainWindow.FileUnZip calls, and extracts the update package (filedata.zip) with
// System.IO.Compression's ZipFile instead of the native 7z library.
using System;
using System.IO.Compression;

namespace SevenZip
{
    public abstract class SevenZipBase
    {
        /// <summary>
        /// Names the native 7z library. ZipFile needs none, so there is nothing to load.
        /// </summary>
        public static void SetLibraryPath(string libraryPath)
        {
        }
    }

    public class SevenZipExtractor : SevenZipBase, IDisposable
    {
        private readonly string _archive;

        public SevenZipExtractor(string archiveFullName)
        {
            _archive = archiveFullName;
        }

        /// <summary>
        /// Extracts every entry of the archive into the folder, creating it when missing.
        /// </summary>
        public void ExtractArchive(string directory)
        {
            ZipFile.ExtractToDirectory(_archive, directory);
        }

        public void Dispose()
        {
        }
    }
}
