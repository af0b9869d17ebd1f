/*
 * Directory wrapper that reports an empty file system. Queries return empty collections, false or
 * empty strings; timestamps are the clock time at each call; setters, deletes and moves do
 * nothing; CreateDirectory and GetParent throw. Code driven by it can read freely, but anything
 * that needs a directory object fails.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SystemInterface;
using SystemInterface.IO;
using SystemWrapper;

namespace taldario.PDFCreator.Setup.GUI.DesignTime
{
    internal class DesignTimeDirectory : IDirectory
    {
        /// <summary>
        /// Creating a directory throws instead of returning a directory object, so any caller that
        /// creates folders fails here.
        /// </summary>
        public IDirectoryInfo CreateDirectory(string path)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Both delete overloads ignore the path and the recursive flag and simply return.
        /// </summary>
        public void Delete(string path)
        {
        }

        public void Delete(string path, bool recursive)
        {
        }

        /// <summary>
        /// Every Enumerate overload returns a new empty list whatever the path, pattern or search
        /// option, so any loop over the result runs zero times.
        /// </summary>
        public IEnumerable<string> EnumerateDirectories(string path)
        {
            return new List<string>();
        }

        public IEnumerable<string> EnumerateDirectories(string path, string searchPattern)
        {
            return new List<string>();
        }

        public IEnumerable<string> EnumerateDirectories(string path, string searchPattern, SearchOption searchOption)
        {
            return new List<string>();
        }

        public IEnumerable<string> EnumerateFiles(string path)
        {
            return new List<string>();
        }

        public IEnumerable<string> EnumerateFiles(string path, string searchPattern)
        {
            return new List<string>();
        }

        public IEnumerable<string> EnumerateFiles(string path, string searchPattern, SearchOption searchOption)
        {
            return new List<string>();
        }

        public IEnumerable<string> EnumerateFileSystemEntries(string path)
        {
            return new List<string>();
        }

        public IEnumerable<string> EnumerateFileSystemEntries(string path, string searchPattern)
        {
            return new List<string>();
        }

        public IEnumerable<string> EnumerateFileSystemEntries(string path, string searchPattern,
            SearchOption searchOption)
        {
            return new List<string>();
        }

        /// <summary>
        /// Every path counts as missing, so existence checks always take the not-found branch.
        /// </summary>
        public bool Exists(string path)
        {
            return false;
        }

        /// <summary>
        /// Every time getter returns the current clock at the moment of the call, so two calls for
        /// the same path can differ.
        /// </summary>
        public IDateTime GetCreationTime(string path)
        {
            return new DateTimeWrap(DateTime.Now);
        }

        public IDateTime GetCreationTimeUtc(string path)
        {
            return new DateTimeWrap(DateTime.Now);
        }

        /// <summary>
        /// The current directory and the directory root come back as empty strings, not as paths.
        /// </summary>
        public string GetCurrentDirectory()
        {
            return "";
        }

        /// <summary>
        /// The array-returning queries give a new zero-length array rather than null, so callers
        /// can check Length or loop without null checks.
        /// </summary>
        public string[] GetDirectories(string path)
        {
            return new string[0];
        }

        public string[] GetDirectories(string path, string searchPattern)
        {
            return new string[0];
        }

        public string[] GetDirectories(string path, string searchPattern, SearchOption searchOption)
        {
            return new string[0];
        }

        public string GetDirectoryRoot(string path)
        {
            return "";
        }

        public string[] GetFiles(string path)
        {
            return new string[0];
        }

        public string[] GetFiles(string path, string searchPattern)
        {
            return new string[0];
        }

        public string[] GetFiles(string path, string searchPattern, SearchOption searchOption)
        {
            return new string[0];
        }

        public string[] GetFileSystemEntries(string path)
        {
            return new string[0];
        }

        public string[] GetFileSystemEntries(string path, string searchPattern)
        {
            return new string[0];
        }

        public IDateTime GetLastAccessTime(string path)
        {
            return new DateTimeWrap(DateTime.Now);
        }

        public IDateTime GetLastAccessTimeUtc(string path)
        {
            return new DateTimeWrap(DateTime.Now);
        }

        public IDateTime GetLastWriteTime(string path)
        {
            return new DateTimeWrap(DateTime.Now);
        }

        public IDateTime GetLastWriteTimeUtc(string path)
        {
            return new DateTimeWrap(DateTime.Now);
        }

        /// <summary>
        /// No logical drives are reported.
        /// </summary>
        public string[] GetLogicalDrives()
        {
            return new string[0];
        }

        /// <summary>
        /// Like CreateDirectory, asking for a parent directory throws.
        /// </summary>
        public IDirectoryInfo GetParent(string path)
        {
            throw new NotImplementedException();
        }

        public void Move(string sourceDirName, string destDirName)
        {
        }

        public void SetCreationTime(string path, IDateTime creationTime)
        {
        }

        public void SetCreationTimeUtc(string path, IDateTime creationTimeUtc)
        {
        }

        /// <summary>
        /// Setting the current directory does not change what GetCurrentDirectory returns.
        /// </summary>
        public void SetCurrentDirectory(string path)
        {
        }

        public void SetLastAccessTime(string path, IDateTime lastAccessTime)
        {
        }

        public void SetLastAccessTimeUtc(string path, IDateTime lastAccessTimeUtc)
        {
        }

        public void SetLastWriteTime(string path, IDateTime lastWriteTime)
        {
        }

        /// <summary>
        /// Every timestamp setter discards its value; reading the time back still gives the current
        /// clock.
        /// </summary>
        public void SetLastWriteTimeUtc(string path, IDateTime lastWriteTimeUtc)
        {
        }
    }
}
