using System;
using System.IO;

namespace VALNERA
{
    /// <summary>
    /// A file's path, as the log files use it: its folder, whether it exists, and conversions to
    /// the string path and to a FileInfo.
    /// </summary>
    public class FilePath
    {
        private readonly string full_name;

        public FilePath(string path)
        {
            full_name = Path.GetFullPath(path);
        }

        public FilePath(string directory, string name)
            : this(Path.Combine(directory, name))
        {
        }

        public DirectoryPath Directory
        {
            get { return new DirectoryPath(Path.GetDirectoryName(full_name)); }
        }

        public bool Exists
        {
            get { return File.Exists(full_name); }
        }

        public void Delete()
        {
            File.Delete(full_name);
        }

        public override string ToString()
        {
            return full_name;
        }

        public static explicit operator string(FilePath path)
        {
            return path.full_name;
        }

        public static explicit operator FileInfo(FilePath path)
        {
            return new FileInfo(path.full_name);
        }
    }

    /// <summary>
    /// A folder's path: its full name, creating it, and the files in it.
    /// </summary>
    public class DirectoryPath
    {
        private readonly string full_name;

        public DirectoryPath(string path)
        {
            full_name = Path.GetFullPath(path);
        }

        public string FullName
        {
            get { return full_name; }
        }

        public void Create()
        {
            System.IO.Directory.CreateDirectory(full_name);
        }

        public FilePath[] GetFiles()
        {
            return Array.ConvertAll(System.IO.Directory.GetFiles(full_name), file => new FilePath(file));
        }
    }

    public static class FilePaths
    {
        /// <summary>
        /// The current local time in a form that a file name can hold, such as
        /// "2017-03-15_13-05-09", so names sort in time order.
        /// </summary>
        public static string FileNameTimeStamp
        {
            get { return DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss"); }
        }
    }
}
