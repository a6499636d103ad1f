/*
 * Three concrete entries for update scripts: a web address, a file and a folder. Files hash and
 * measure themselves lazily and cache both values. Folders have no hash and sum their files on
 * every call. Addresses report no hash, zero size and the fixed MD5 text 'URL'. Setting Name on a
 * file or folder moves it on disk.
 */
namespace UpdateServer
{
    public class URLItem : FSEntry
    {
        public URLItem(string url)
        {
            AbsolutePath = url;
            // The address doubles as the relative path, so it is never combined with a parent's
            // path.
            forcedRelativePath = url;
        }
        public override string ToString()
        {
            return "URL > " + AbsolutePath;
        }
        public override byte[] Hash
        {
            get
            {
                return null;
            }
        }
        public override string Name
        {
            get
            {
                return AbsolutePath;
            }
            set
            {
                AbsolutePath = value;
            }
        }
        public override long getSize()
        {
            return 0;
        }

        /// <summary>
        /// Fixed text instead of a hash; any value assigned to it is discarded.
        /// </summary>
        public override string MD5
        {
            get
            {
                return "URL";
            }
            set
            {

            }
        }
    }
    public class FileItem : FSEntry
    {
        /// <summary>
        /// -1 means not yet measured. The first getSize call reads the length, and later calls
        /// reuse it even if the file changes.
        /// </summary>
        long size = -1;

        public FileItem(string file)
        {
            AbsolutePath = file;
        }
        public FileItem(string file, string forcedRelativePath)
        {
            this.AbsolutePath = file;
            this.forcedRelativePath = forcedRelativePath;
        }
        public override string ToString()
        {
            return "File > " + Name + " " + MD5;
        }
        public override byte[] Hash
        {
            get
            {
                // Computed on first use and cached, so a file changed afterwards keeps its old
                // hash.
                if (hash_ != null)
                    return hash_;
                else
                    return hash_ = CommonFunctions.ComputeFileHash(AbsolutePath);
            }
        }
        public override string Name
        {
            get
            {
                return System.IO.Path.GetFileName(AbsolutePath);
            }
            set
            {
                // Renames within Parent's folder, so Parent must be set. The move happens before
                // AbsolutePath changes, so a failed move leaves the entry unchanged.
                string newPath = System.IO.Path.Combine(this.Parent.AbsolutePath, value);
                System.IO.File.Move(AbsolutePath, newPath);
                AbsolutePath = newPath;
            }
        }
        public override long getSize()
        {
            if (size == -1)
                size = new System.IO.FileInfo(AbsolutePath).Length;
            return size;
        }
    }
    public class DirectoryItem : FSEntry
    {
        public DirectoryItem(string absolutePath, string forcedRelativePath)
        {
            this.AbsolutePath = absolutePath;
            this.forcedRelativePath = forcedRelativePath;
        }
        public override string ToString()
        {
            return "Directory > " + Name;
        }
        /// <summary>
        /// A folder has no hash of its own.
        /// </summary>
        public override byte[] Hash
        {
            get
            {
                return null;
            }
        }
        public override string Name
        {
            get
            {
                // Trailing separators are trimmed first, so both 'C:\a\b' and 'C:\a\b\' give 'b'.
                return System.IO.Path.GetFileName(AbsolutePath.TrimEnd(System.IO.Path.DirectorySeparatorChar, System.IO.Path.AltDirectorySeparatorChar));
            }
            set
            {
                // The renamed folder stays beside the old one, under the same containing folder.
                string newPath = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(AbsolutePath.TrimEnd(System.IO.Path.DirectorySeparatorChar, System.IO.Path.AltDirectorySeparatorChar)), value);
                System.IO.Directory.Move(AbsolutePath, newPath);
                AbsolutePath = newPath;
            }
        }
        /// <summary>
        /// The size of the files under it; 0 when the folder is not there.
        /// </summary>
        public override long getSize()
        {
            if (!System.IO.Directory.Exists(AbsolutePath))
                return 0;
            long size = 0;
            // Walks every subfolder on each call; nothing is cached.
            foreach (var f in System.IO.Directory.GetFiles(AbsolutePath, "*", System.IO.SearchOption.AllDirectories))
                size += new System.IO.FileInfo(f).Length;
            return size;
        }
    }
}
