/*
 * Turns each line of an update script into a command object, and each command can write itself
 * back as a script line and apply itself to an installation folder. Parse reads a keyword and then
 * splits the rest of the line into a fixed number of fields, so a trailing path may contain
 * spaces. Paths from the script are checked against the update root before any command holds them.
 * Commands that touch one file or folder hold it as Target and report how many bytes they add or
 * remove. ActionIsSameTo lets a script drop commands that match a suppressed one.
 */
using Ionic.Zip;
using IWshRuntimeLibrary;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Security.Cryptography;
using System.Windows.Forms;

namespace UpdateServer
{
    /// <summary>
    /// Base of all script commands; the base versions of ActionIsSameTo and ExecuteUpdate match
    /// nothing and do nothing useful, so subclasses override them.
    /// </summary>
    public class UpdateCommand
    {
        /// <summary>
        /// The keyword is compared case-insensitively, and a line with an unknown keyword yields
        /// null, which the script parser skips. Splitting with a count keeps the last field whole:
        /// for "rmfile abc12 My Files\a.txt" the count of 3 gives "rmfile", "abc12" and "My
        /// Files\a.txt".
        /// </summary>
        internal static UpdateCommand Parse(string line, string rootDir)
        {
            var fields = line.Split(new char[] { ' ', '=' }, 2, StringSplitOptions.RemoveEmptyEntries);
            // The rest of a suppress line is parsed as a command of its own; if that inner line is
            // not understood, the whole line is dropped.
            if (fields[0].ToLower() == "suppress")
            {
                var t = Parse(fields[1], rootDir);
                if (t == null) return null;
                return new SuppressCommand(t);
            }
            else if (fields[0].ToLower() == "rmdir")
                return new DeleteDirectoryCommand(new DirectoryItem(CombineWithinRoot(rootDir, fields[1]), fields[1]));
            else if (fields[0].ToLower() == "rmfile")
            {
                // The whole line is split again into keyword, hash and path.
                fields = line.Split(new char[] { ' ', '=' }, 3, StringSplitOptions.RemoveEmptyEntries);
                var item = new FileItem(CombineWithinRoot(rootDir, fields[2]), fields[2]);
                item.MD5 = fields[1];
                return new DeleteFileCommand(item);
            }
            else if (fields[0].ToLower() == "dshortcut")
            {
                // Four fields: keyword, hash, shortcut name and path; the name had its spaces and
                // equals signs replaced by the Nouns tokens when written, and they are restored
                // here.
                fields = line.Split(new char[] { ' ', '=' }, 4, StringSplitOptions.RemoveEmptyEntries);
                var item = new FileItem(CombineWithinRoot(rootDir, fields[3]), fields[3]);
                item.MD5 = fields[1];
                return new MakeDesktopShortcutCommand(item, fields[2].Replace(Nouns.Equal, "=").Replace(Nouns.Space, " "));
            }
            else if (fields[0].ToLower() == "copy")
            {
                // The first split left the rest of the line as fields[1]. Here it becomes MD5 and
                // path.
                fields = fields[1].Split(new char[] { ' ', '=' }, 2, StringSplitOptions.RemoveEmptyEntries);
                // The item is built from the resolved path, and its MD5 must equal the hash
                // written in the line, otherwise parsing stops with an exception.
                var item = new FileItem(CombineWithinRoot(rootDir, fields[1]), fields[1]);
                if (item.MD5 != fields[0]) throw new Exception("Mismatching MD5");
                return new UpdateOrCopyCommand(item);
            }
            else if (fields[0].ToLower().StartsWith("execute"))
            {
                // The part after the keyword is split into five fields, for example "Installation
                // x64 admin <hash> setup\run.exe" gives type, platform, "admin" or "user", hash
                // and path.
                fields = fields[1].Split(new char[] { ' ', '=' }, 5, StringSplitOptions.RemoveEmptyEntries);
                FSEntry item = null;
                // When the hash field reads "URL", the last field is taken as an address rather
                // than a path below the root.
                if (fields[3] == "URL") item = new URLItem(fields[4]);
                else item = new FileItem(CombineWithinRoot(rootDir, fields[4]), fields[4]);

                item.MD5 = fields[3];
                // Text other than "admin" means a normal run; an unknown type becomes Default, and
                // any platform other than "any" or "x64" becomes x86.
                return new ExecuteFileCommand(item,
                    fields[2].ToLower() == "admin",
                    fields[0].ToLower() == "open" ? ExecuteFileCommand.ExeType.Open :
                    fields[0].ToLower() == "installation" ? ExecuteFileCommand.ExeType.Installation :
                    fields[0].ToLower() == "url" ? ExecuteFileCommand.ExeType.URL :
                    ExecuteFileCommand.ExeType.Default,
                    fields[1].ToLower() == "any" ? ExecuteFileCommand.Platform.Any :
                    fields[1].ToLower() == "x64" ? ExecuteFileCommand.Platform.x64 :
                    ExecuteFileCommand.Platform.x86);
            }
            else if (fields[0].ToLower() == "mkdir")
                return new MakeDirectoryCommand(new DirectoryItem(CombineWithinRoot(rootDir, fields[1]), fields[1]));
            else if (fields[0].ToLower() == "version")
                return new VersionSetCommand(int.Parse(fields[1]));
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Throws when the relative path, once resolved, leaves the root. With root C:\app,
        /// "..\x.txt" resolves to C:\x.txt and is refused; the separator appended to the base keeps
        /// a sibling such as C:\app2 from passing as inside C:\app. A path that resolves to the
        /// root itself is accepted, and an empty root is checked against the current directory.
        /// </summary>
        private static string CombineWithinRoot(string rootDir, string relativePath)
        {
            var combined = Path.Combine(rootDir, relativePath);
            var basePath = Path.GetFullPath(string.IsNullOrEmpty(rootDir) ? "." : rootDir);
            var fullPath = Path.GetFullPath(Path.Combine(basePath, relativePath));
            var separators = new char[] { Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar };
            var trimmedBase = basePath.TrimEnd(separators);
            if (!fullPath.StartsWith(trimmedBase + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase)
                && !string.Equals(fullPath.TrimEnd(separators), trimmedBase, StringComparison.OrdinalIgnoreCase))
                throw new InvalidDataException("Path outside update root: " + relativePath);
            // The value returned is the plain join of root and relative path, not the normalized
            // full path used for the check.
            return combined;
        }

        /// <summary>
        /// The base version matches nothing, so version and suppress commands are never removed by
        /// a suppression.
        /// </summary>
        public virtual bool ActionIsSameTo(UpdateCommand targetCommand)
        {
            return false;
        }
        /// <summary>
        /// Each command's ToString writes the same syntax Parse reads, so a serialized command can
        /// be parsed back.
        /// </summary>
        public string Serialize()
        {
            return ToString();
        }
        /// <summary>
        /// Commands that do not override this throw when applied.
        /// </summary>
        public virtual void ExecuteUpdate(string sourceRoot, string targetRoot)
        {
            throw new NotImplementedException();
        }


    }
    /// <summary>
    /// Adds the file or folder entry a command acts on and the command's effect on installed size.
    /// </summary>
    public class FSTargetUpdateCommand : UpdateCommand
    {
        public FSEntry Target { get; set; }
        /// <summary>
        /// Zero unless overridden; directory creation keeps this default.
        /// </summary>
        public virtual long UpdateSize()
        {
            return 0;
        }
    }
    public class VersionSetCommand : UpdateCommand
    {
        public int Version { get; protected set; }     
        public VersionSetCommand(int version)
        {
            Version = version;
        }
        public override string ToString()
        {
            return "Version = " + Version;
        }
        public override void ExecuteUpdate(string sourceRoot, string targetRoot)
        {

        }
    }

    public class DeleteDirectoryCommand : FSTargetUpdateCommand
    {
        public DeleteDirectoryCommand(FSEntry entry)
        {
            Target = entry;
        }
        /// <summary>
        /// Deletions count as negative sizes so that a script's total is the net change.
        /// </summary>
        public override long UpdateSize()
        {
            return -Target.getSize();
        }
        public override string ToString()
        {
            return "rmdir " + Target.RelativePath;
        }
        public override void ExecuteUpdate(string sourceRoot, string targetRoot)
        {
            // Deletes the folder with everything still inside it.
            System.IO.Directory.Delete(Path.Combine(targetRoot, Target.RelativePath), true);
        }
        public override bool ActionIsSameTo(UpdateCommand targetCommand)
        {
            if (targetCommand is DeleteDirectoryCommand)
            {
                return ((DeleteDirectoryCommand)targetCommand).Target.RelativePath == this.Target.RelativePath && ((DeleteDirectoryCommand)targetCommand).Target.MD5 == this.Target.MD5;
            }
            else return false;
        }
    }
    public class DeleteFileCommand : FSTargetUpdateCommand
    {
        public DeleteFileCommand(FSEntry entry)
        {
            Target = entry;
        }
        public override long UpdateSize()
        {
            return -Target.getSize();
        }
        public override string ToString()
        {
            return "rmfile " + Target.MD5 + " " + Target.RelativePath;
        }
        public override void ExecuteUpdate(string sourceRoot, string targetRoot)
        {
            System.IO.File.Delete(Path.Combine(targetRoot, Target.RelativePath));
        }
        public override bool ActionIsSameTo(UpdateCommand targetCommand)
        {
            if (targetCommand is DeleteFileCommand)
            {
                return ((DeleteFileCommand)targetCommand).Target.RelativePath == this.Target.RelativePath && ((DeleteFileCommand)targetCommand).Target.MD5 == this.Target.MD5;
            }
            else return false;
        }
    }
    public class MakeDesktopShortcutCommand : FSTargetUpdateCommand
    {
        public MakeDesktopShortcutCommand(FSEntry entry, string shortcutName)
        {
            Target = entry;
            ShortcutName = shortcutName;
        }
        public override long UpdateSize()
        {
            return 0;
        }
        public string ShortcutName { get; private set; }
        public override string ToString()
        {
            // Spaces and equals signs in the name are replaced because both split fields when the
            // line is parsed.
            return "dshortcut " + Target.MD5 + " " + ShortcutName.Replace(" ", Nouns.Space).Replace("=", Nouns.Equal) + " " + Target.RelativePath;   
        }
        public bool RunAsAdmin { get; private set; }
        /// <summary>
        /// Places a .lnk file named after the shortcut on the current user's desktop and returns
        /// its path.
        /// </summary>
        private string CreateShortcut(string target)
        {
            WshShell shell = new WshShell();
            var shortcutAddress = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Desktop),
                    ShortcutName + ".lnk");


            var shortcut = (IWshShortcut)shell.CreateShortcut(shortcutAddress);
            shortcut.Description = ShortcutName;
            shortcut.TargetPath = target;
            shortcut.WorkingDirectory = Path.GetDirectoryName(target);
            shortcut.Save();

            return shortcutAddress;
        }

        /// <summary>
        /// Takes only the target root and does not override the two-argument ExecuteUpdate, so
        /// calling that one on this command reaches the base version and throws.
        /// </summary>
        public string ExecuteUpdate(string targetRoot)
        {
            string fileMd5 = CommonFunctions.ComputeFileHashString(Path.Combine(targetRoot, Target.RelativePath)).ToLower();

            return CreateShortcut(Path.Combine(targetRoot, Target.RelativePath));
        }

        /// <summary>
        /// Matches on path and shortcut name only; the hash is not compared.
        /// </summary>
        public override bool ActionIsSameTo(UpdateCommand targetCommand)
        {
            if (targetCommand is MakeDesktopShortcutCommand)
            {
                return ((MakeDesktopShortcutCommand)targetCommand).Target.RelativePath == this.Target.RelativePath && ((MakeDesktopShortcutCommand)targetCommand).ShortcutName == this.ShortcutName;
            }
            else return false;
        }
    }
    /// <summary>
    /// Wraps a command parsed from the rest of its line; applying it does nothing, and the wrapped
    /// command is what a script passes to SupressCommand.
    /// </summary>
    public class SuppressCommand : UpdateCommand
    {
        public UpdateCommand TargetCommand { get; private set; }
        public SuppressCommand(UpdateCommand com)
        {
            TargetCommand = com;
        }
        public override string ToString()
        {
            return "suppress " + TargetCommand.ToString();   
        }
        public override void ExecuteUpdate(string sourceRoot, string targetRoot)
        {
            
        }
    }
    public class ExecuteFileCommand : FSTargetUpdateCommand
    {
        public enum ExeType
        {
            Default,
            Installation,
            Open,
            URL
        }
        public enum Platform
        {
            Any,
            x64,
            x86
        }
        public ExeType ExecutionType { get; private set; }
        public Platform PlatformType { get; private set; }

        public ExecuteFileCommand(FSEntry entry, bool runAsAdmin, ExeType eType, Platform platform)
        {
            Target = entry;
            RunAsAdmin = runAsAdmin;
            ExecutionType = eType;
            PlatformType = platform;
        }
        public override long UpdateSize()
        {
            return 0;
        }
        public override string ToString()
        {
            return "execute " + ExecutionType.ToString() + " " + PlatformType.ToString() + (RunAsAdmin ? " admin " : " user " ) + Target.MD5 + " " + Target.RelativePath;
        }
        public bool RunAsAdmin { get; private set; }

        /// <summary>
        /// Open hands the file or the URL item's address to explorer. Other types start the file
        /// through the shell, with the runas verb when admin was requested.
        /// </summary>
        public override void ExecuteUpdate(string sourceRoot, string targetRoot)
        {
            if (ExecutionType == ExeType.Open)
            {
                if (Target is URLItem)
                    Process.Start("explorer.exe", Target.AbsolutePath);
                else
                    Process.Start("explorer.exe", Path.Combine(targetRoot, Target.RelativePath));
            }
            else
            {
                // An x64 command runs only on a 64-bit system, and an x86 command only on a 32-bit
                // one; Any runs on both.
                if (PlatformType == Platform.x64)
                    if (!CommonFunctions.InternalCheckIsWow64()) return;
                if (PlatformType == Platform.x86)
                    if (CommonFunctions.InternalCheckIsWow64()) return;

                Process process = new Process();
                process.StartInfo = new ProcessStartInfo(Path.Combine(targetRoot, Target.RelativePath));
                process.StartInfo.UseShellExecute = true;
                if (RunAsAdmin)
                    process.StartInfo.Verb = "runas";
                // An Installation waits until the started program exits, so later commands run
                // after it; any failure to start is ignored and the update goes on.
                try
                {
                    process.Start();
                    if (ExecutionType == ExeType.Installation)
                        process.WaitForExit();
                }
                catch {}
                process.Dispose();
            }
        }

        public override bool ActionIsSameTo(UpdateCommand targetCommand)
        {
            if (targetCommand is ExecuteFileCommand)
            {
                return ((ExecuteFileCommand)targetCommand).Target.RelativePath == this.Target.RelativePath
                    && ((ExecuteFileCommand)targetCommand).Target.MD5 == this.Target.MD5
                    && ((ExecuteFileCommand)targetCommand).RunAsAdmin == this.RunAsAdmin
                    && ((ExecuteFileCommand)targetCommand).ExecutionType == this.ExecutionType
                    && ((ExecuteFileCommand)targetCommand).PlatformType == this.PlatformType;
            }
            else return false;

        }

    }
    /// <summary>
    /// Copies one file from the source root to the same relative path under the target root; its
    /// size counts as growth.
    /// </summary>
    public class UpdateOrCopyCommand : FSTargetUpdateCommand
    {
        public UpdateOrCopyCommand(FSEntry target)
        {
            Target = target;
        }
        public override long UpdateSize()
        {
            return Target.getSize();
        }
        public override string ToString()
        {
            return "copy " + Target.MD5 + " " + Target.RelativePath;
        }
        public override void ExecuteUpdate(string sourceRoot, string targetRoot)
        {
            // Creates the parent folder first, since File.Copy does not create missing folders.
            if (!Directory.Exists(Path.GetDirectoryName(Path.Combine(targetRoot, Target.RelativePath))))
                Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(targetRoot, Target.RelativePath)));
            // The final true overwrites a file that already exists at the target.
            System.IO.File.Copy(Path.Combine(sourceRoot, Target.RelativePath), Path.Combine(targetRoot, Target.RelativePath),true);
        }
        public override bool ActionIsSameTo(UpdateCommand targetCommand)
        {
            if (targetCommand is UpdateOrCopyCommand)
            {
                return ((UpdateOrCopyCommand)targetCommand).Target.RelativePath == this.Target.RelativePath && ((UpdateOrCopyCommand)targetCommand).Target.MD5 == this.Target.MD5;
            }
            else return false;

        }
    }
    public class MakeDirectoryCommand : FSTargetUpdateCommand
    {
        public MakeDirectoryCommand(FSEntry target)
        {
            Target = target;
        }
        public override string ToString()
        {
            return "mkdir " + Target.RelativePath;
        }
        /// <summary>
        /// Creates the folder only when it is missing, so applying it twice is harmless.
        /// </summary>
        public override void ExecuteUpdate(string sourceRoot, string targetRoot)
        {
            if (!Directory.Exists(Path.Combine(targetRoot, Target.RelativePath)))
                Directory.CreateDirectory(Path.Combine(targetRoot, Target.RelativePath));
        }
        /// <summary>
        /// Folders carry no content hash, so only the path is compared.
        /// </summary>
        public override bool ActionIsSameTo(UpdateCommand targetCommand)
        {
            if (targetCommand is MakeDirectoryCommand)
            {
                return ((MakeDirectoryCommand)targetCommand).Target.RelativePath == this.Target.RelativePath;
            }
            else return false;

        }
    }
}
