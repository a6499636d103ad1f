using Ionic.Zip;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Security.Cryptography;
using System.Windows.Forms;

namespace UpdateServer
{
    /// <summary>
    /// Handler signatures for download or copy completion and progress events.
    /// </summary>
    public delegate void DownloadOrCopyDataCompletedEventHandler(object sender, DownloadOrCopyProgressCompletedArgs args);
    public delegate void DownloadOrCopyProgressChangedEventHandler(object sender, DownloadOrCopyProgressChangedArgs args);

    /// <summary>
    /// Reading project roots (a local folder or an http(s) address) and their summaries, hashing,
    /// and the checks shared by the modes.
    /// </summary>
    public static class CommonFunctions
    {
        /// <summary>
        /// The value of the first "Key = Value" line whose key matches, ignoring case and spaces.
        /// Line breaks stored as Nouns.LineBreak are restored.
        /// </summary>
        public static string getParamFromSummary(string summary, string key, string defaultValue)
        {
            foreach (var line in (summary ?? "").Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int eq = line.IndexOf('=');
                if (eq < 0) continue;
                if (string.Equals(line.Substring(0, eq).Trim(), key.Trim(), StringComparison.OrdinalIgnoreCase))
                    return line.Substring(eq + 1).Trim().Replace(Nouns.LineBreak, "\r\n");
            }
            return defaultValue;
        }

        static bool isUrl(string projectRoot)
        {
            return projectRoot.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || projectRoot.StartsWith("https://", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Joins a path below a project root, with '/' for addresses.
        /// </summary>
        static string combine(string projectRoot, params string[] parts)
        {
            if (isUrl(projectRoot))
                return projectRoot.TrimEnd('/') + "/" + string.Join("/", parts);
            return Path.Combine(projectRoot, Path.Combine(parts));
        }

        static string readText(string path)
        {
            if (isUrl(path))
                using (WebClient wc = new WebClient())
                    return wc.DownloadString(path);
            return File.ReadAllText(path);
        }

        static string versionFolder(int version)
        {
            return version == 1 ? "Release" : "Update " + (version - 1);
        }

        /// <summary>
        /// The text of PackageUpdates/Summary.txt, or "" when there is none.
        /// </summary>
        public static string getProjectSummary(string projectRoot)
        {
            try
            {
                return readText(combine(projectRoot, "PackageUpdates", "Summary.txt"));
            }
            catch
            {
                return "";
            }
        }

        public static string getUpdateSummary(string projectRoot, int version)
        {
            return readText(combine(projectRoot, "PackageUpdates", versionFolder(version), "UpdateScript.txt"));
        }

        /// <summary>
        /// Part 0 is Package.zip, part j is Package.z0j, all in the version's folder.
        /// </summary>
        public static string getUpdatePackageUri(string projectRoot, int version, int part)
        {
            return combine(projectRoot, "PackageUpdates", versionFolder(version), "Package." + (part == 0 ? "zip" : "z" + part.ToString("00")));
        }

        public static Image getIcon(string projectRoot)
        {
            try
            {
                string path = combine(projectRoot, "PackageUpdates", "Icon.png");
                byte[] bytes;
                if (isUrl(path))
                    using (WebClient wc = new WebClient())
                        bytes = wc.DownloadData(path);
                else
                    bytes = File.ReadAllBytes(path);
                return Image.FromStream(new MemoryStream(bytes));
            }
            catch
            {
                return null;
            }
        }

        public static byte[] ComputeFileHash(string path)
        {
            using (var md5 = System.Security.Cryptography.MD5.Create())
            using (var stream = File.OpenRead(path))
                return md5.ComputeHash(stream);
        }

        public static string ComputeFileHashString(string path)
        {
            return HashToString(ComputeFileHash(path));
        }

        /// <summary>
        /// A hash as lower-case hex, the form script lines carry.
        /// </summary>
        public static string HashToString(byte[] hash)
        {
            return BitConverter.ToString(hash).Replace("-", "").ToLower();
        }

        public static bool InternalCheckIsWow64()
        {
            return Environment.Is64BitOperatingSystem;
        }

        /// <summary>
        /// Restarts the program elevated, with the same arguments, when its folder is read-only.
        /// </summary>
        public static void checkIfWeCanWrite(Dictionary<string, string> args)
        {
            try
            {
                string probe = Path.Combine(Application.StartupPath, Guid.NewGuid() + ".tmp");
                File.WriteAllText(probe, "");
                File.Delete(probe);
            }
            catch (UnauthorizedAccessException)
            {
                string arguments = "";
                foreach (var kvp in args)
                    arguments += kvp.Key + " \"" + kvp.Value + "\" ";
                ProcessStartInfo psi = new ProcessStartInfo(Application.ExecutablePath, arguments);
                psi.Verb = "runas";
                psi.UseShellExecute = true;
                Process.Start(psi);
                Environment.Exit(0);
            }
        }
    }
}
