using Ionic.Zip;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace UpdateServer
{
    /// <summary>
    /// Publishes the files of its project folder as the next version: PackageUpdates/Release for
    /// version 1, PackageUpdates/Update N for version N+1.
    /// </summary>
    public partial class UpdateCreator : Form
    {
        string projectRoot;
        int currentVersion;

        public UpdateCreator(string projectRoot)
        {
            InitializeComponent();
            this.projectRoot = Path.GetFullPath(projectRoot).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
            Text = "Update Creator - " + this.projectRoot;

            string summary = CommonFunctions.getProjectSummary(this.projectRoot);
            titleTB.Text = CommonFunctions.getParamFromSummary(summary, Args.ApplicationTitle, "");
            companyTB.Text = CommonFunctions.getParamFromSummary(summary, Args.Company, "");
            aboutTB.Text = CommonFunctions.getParamFromSummary(summary, Args.About, "");
            appIdTB.Text = CommonFunctions.getParamFromSummary(summary, Args.AppID, "");
            // A new project gets its App ID here; publishing writes it, and later runs read it back.
            if (appIdTB.Text == "")
                appIdTB.Text = Guid.NewGuid().ToString();
            defaultExeTB.Text = CommonFunctions.getParamFromSummary(summary, Args.DefaultExe, "");
            int.TryParse(CommonFunctions.getParamFromSummary(summary, Args.CurrentVersion, "0"), out currentVersion);
            showChanges();
        }

        string versionFolder(int version)
        {
            return Path.Combine(projectRoot, "PackageUpdates", version == 1 ? "Release" : "Update " + (version - 1));
        }

        /// <summary>
        /// The files (relative path -> the copy in the version that last wrote it) and folders
        /// that versions 1 to currentVersion leave, applying their commands in order.
        /// </summary>
        Dictionary<string, FSEntry> publishedFiles(HashSet<string> folders)
        {
            var files = new Dictionary<string, FSEntry>();
            for (int v = 1; v <= currentVersion; v++)
                foreach (var c in UpdateScript.Read(versionFolder(v)).Commands.OfType<FSTargetUpdateCommand>())
                {
                    if (c is UpdateOrCopyCommand)
                        files[c.Target.RelativePath] = c.Target;
                    else if (c is DeleteFileCommand)
                        files.Remove(c.Target.RelativePath);
                    else if (c is MakeDirectoryCommand)
                        folders.Add(c.Target.RelativePath);
                    else if (c is DeleteDirectoryCommand)
                        folders.Remove(c.Target.RelativePath);
                }
            return files;
        }

        /// <summary>
        /// The files and folders under dir, leaving out PackageUpdates and the running exe.
        /// </summary>
        void scan(string dir, SortedDictionary<string, FileItem> files, List<string> folders)
        {
            foreach (var f in Directory.GetFiles(dir))
                if (!string.Equals(Path.GetFullPath(f), Path.GetFullPath(Application.ExecutablePath), StringComparison.OrdinalIgnoreCase))
                    files[relative(f)] = new FileItem(f, relative(f));
            foreach (var d in Directory.GetDirectories(dir))
                if (!(dir == projectRoot && string.Equals(Path.GetFileName(d), "PackageUpdates", StringComparison.OrdinalIgnoreCase)))
                {
                    folders.Add(relative(d));
                    scan(d, files, folders);
                }
        }

        string relative(string path)
        {
            return path.Substring(projectRoot.Length).TrimStart(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
        }

        /// <summary>
        /// The commands of the next version, removals first so that a name can change from file to
        /// folder: rmfile, rmdir (deepest first), mkdir (parents first), copy. The copy targets are
        /// the files in the project folder.
        /// </summary>
        List<UpdateCommand> nextChanges()
        {
            var oldFolders = new HashSet<string>();
            var oldFiles = publishedFiles(oldFolders);
            var files = new SortedDictionary<string, FileItem>(StringComparer.Ordinal);
            var folders = new List<string>();
            scan(projectRoot, files, folders);

            var coms = new List<UpdateCommand>();
            foreach (var rel in oldFiles.Keys.Where(f => !files.ContainsKey(f)).OrderBy(f => f, StringComparer.Ordinal))
                coms.Add(new DeleteFileCommand(new FileItem(oldFiles[rel].AbsolutePath, rel) { MD5 = oldFiles[rel].MD5 }));
            foreach (var rel in oldFolders.Where(d => !folders.Contains(d)).OrderByDescending(d => d, StringComparer.Ordinal))
                coms.Add(new DeleteDirectoryCommand(new DirectoryItem(Path.Combine(projectRoot, rel), rel)));
            foreach (var rel in folders.Where(d => !oldFolders.Contains(d)).OrderBy(d => d, StringComparer.Ordinal))
                coms.Add(new MakeDirectoryCommand(new DirectoryItem(Path.Combine(projectRoot, rel), rel)));
            foreach (var f in files.Values)
                if (!oldFiles.ContainsKey(f.RelativePath) || oldFiles[f.RelativePath].MD5 != f.MD5)
                    coms.Add(new UpdateOrCopyCommand(f));
            return coms;
        }

        void showChanges()
        {
            versionL.Text = "Current version: " + currentVersion;
            changesLB.Items.Clear();
            try
            {
                foreach (var c in nextChanges())
                    changesLB.Items.Add(c.Serialize());
            }
            catch (Exception ex)
            {
                changesLB.Items.Add("Cannot read the earlier versions: " + ex.Message);
            }
        }

        static string oneLine(string value)
        {
            return value.Trim().Replace("\r\n", Nouns.LineBreak).Replace("\r", Nouns.LineBreak).Replace("\n", Nouns.LineBreak);
        }

        static string megabytes(long bytes)
        {
            return (bytes / (1024.0 * 1024.0)).ToString("0.######", CultureInfo.InvariantCulture) + " MB";
        }

        bool refuse(string why)
        {
            statusL.Text = why;
            return false;
        }

        /// <summary>
        /// Writes the next version and the project summary. Returns false, with the reason in the
        /// status line, when it published nothing. Shows no message box.
        /// </summary>
        internal bool Publish(string releaseNotes)
        {
            if (titleTB.Text.Trim() == "")
                return refuse("Nothing was published: the Application Title is empty.");
            var coms = nextChanges();
            var values = new[] { titleTB.Text, companyTB.Text, aboutTB.Text, appIdTB.Text, defaultExeTB.Text, releaseNotes };
            // The install server's protocol ends every message at the first ';'.
            if (values.Concat(coms.Select(c => c.Serialize())).Any(v => v.Contains(";")))
                return refuse("Nothing was published: ';' may not appear in the details, the release notes or a file name.");
            if (coms.Count == 0)
                return refuse("Nothing was published: nothing has changed since version " + currentVersion + ".");

            int version = currentVersion + 1;
            string dir = versionFolder(version);
            if (Directory.Exists(dir))
                return refuse("Nothing was published: " + dir + " already exists, but the project summary says version " + currentVersion + ".");

            try
            {
                Directory.CreateDirectory(dir);
                // The copies stay unpacked next to Package.zip: later runs read this version's
                // script from here, and parsing a copy command checks the file's MD5.
                for (int i = 0; i < coms.Count; i++)
                    if (coms[i] is UpdateOrCopyCommand)
                    {
                        var source = ((UpdateOrCopyCommand)coms[i]).Target;
                        string copy = Path.Combine(dir, source.RelativePath);
                        Directory.CreateDirectory(Path.GetDirectoryName(copy));
                        File.Copy(source.AbsolutePath, copy);
                        coms[i] = new UpdateOrCopyCommand(new FileItem(copy, source.RelativePath));
                    }

                string zipPath = Path.Combine(dir, "Package.zip");
                using (var zip = new ZipFile())
                {
                    foreach (var c in coms.OfType<UpdateOrCopyCommand>())
                        zip.AddFile(c.Target.AbsolutePath, Path.GetDirectoryName(c.Target.RelativePath));
                    zip.Save(zipPath);
                }

                var script = new UpdateScript(coms);
                script.Version = version;
                string date = DateTime.Now.ToString("yyyy-MM-dd HH:mm", CultureInfo.InvariantCulture);
                var lines = new List<string>();
                lines.Add(script.Commands.OfType<VersionSetCommand>().Single().Serialize());
                lines.Add(Args.PublishedOn + " = " + date);
                lines.Add(Args.WhatsNew + " = " + oneLine(releaseNotes));
                lines.Add(Args.UpdateSize + " = " + megabytes(script.estimateUpdateSize()));
                lines.Add(Args.ZipParts + " = 1");
                lines.Add("zip hash = " + CommonFunctions.ComputeFileHashString(zipPath));
                lines.Add("zip size = " + megabytes(new FileInfo(zipPath).Length));
                lines.AddRange(script.Commands.Where(c => !(c is VersionSetCommand)).Select(c => c.Serialize()));
                File.WriteAllText(Path.Combine(dir, "UpdateScript.txt"), string.Join("\r\n", lines) + "\r\n");

                File.WriteAllText(Path.Combine(projectRoot, "PackageUpdates", "Summary.txt"), string.Join("\r\n", new[]
                {
                    Args.ApplicationTitle + " = " + oneLine(titleTB.Text),
                    Args.Company + " = " + oneLine(companyTB.Text),
                    Args.About + " = " + oneLine(aboutTB.Text),
                    Args.AppID + " = " + oneLine(appIdTB.Text),
                    // Without a Default Exe, a click on the installed package's picture shows its folder.
                    defaultExeTB.Text.Trim() == "" ? null : Args.DefaultExe + " = " + oneLine(defaultExeTB.Text),
                    Args.CurrentVersion + " = " + version,
                    Args.LastUpdated + " = " + date,
                    Args.WhatsNew + " = " + oneLine(releaseNotes),
                }.Where(line => line != null)) + "\r\n");
            }
            catch
            {
                // A half-written version would block the next attempt.
                if (Directory.Exists(dir))
                    Directory.Delete(dir, true);
                throw;
            }

            currentVersion = version;
            statusL.Text = "Version " + version + " was published to " + dir + ".";
            return true;
        }

        private void publishB_Click(object sender, EventArgs e)
        {
            string notes = AskString.Ask();
            if (notes == null)
                return;
            try
            {
                Publish(notes);
            }
            catch (Exception ex)
            {
                statusL.Text = "Publishing failed: " + ex.Message;
            }
            showChanges();
            MessageBox.Show(statusL.Text, Text);
        }

        private void refreshB_Click(object sender, EventArgs e)
        {
            showChanges();
        }
    }
}
