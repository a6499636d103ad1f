using System.IO;
using System.IO.Compression;
using System.Security.AccessControl;

namespace UpdateServer
{
    /// <summary>
    /// A file, folder or address named in an update script, with its path relative to the root
    /// the script is applied to.
    /// </summary>
    public abstract class FSEntry
    {
        /// <summary>
        /// hash_ caches the hash a subclass computes. md5_ holds a string set from outside, which
        /// takes precedence.
        /// </summary>
        protected byte[] hash_;
        string md5_;

        public string AbsolutePath { get; set; }
        public string forcedRelativePath { get; set; }
        public FSEntry Parent { get; set; }

        /// <summary>
        /// The forced path when one is set, else the parent's relative path joined with Name.
        /// </summary>
        public string RelativePath
        {
            get
            {
                if (forcedRelativePath != null)
                    return forcedRelativePath;
                // For example, parent "bin" and Name "a.dll" give "bin\a.dll" on Windows. An entry
                // without a parent uses its Name alone.
                return Parent == null ? Name : Path.Combine(Parent.RelativePath, Name);
            }
        }

        public abstract byte[] Hash { get; }
        public abstract string Name { get; set; }
        public abstract long getSize();

        /// <summary>
        /// The value set on it (as read from a script), else the hex of Hash; null for an entry
        /// without a hash.
        /// </summary>
        public virtual string MD5
        {
            get
            {
                if (md5_ != null)
                    return md5_;
                var hash = Hash;
                return hash == null ? null : CommonFunctions.HashToString(hash);
            }
            set
            {
                md5_ = value;
            }
        }
    }
}
