/*
 * Holds one update script as its raw lines and as the command objects parsed from them. Parse, or
 * Read on an update folder, fills both; the folder also serves as the root that every script path
 * is checked against. The script's version lives in a VersionSetCommand among the commands, and
 * the size estimate adds up the commands' size effects. SupressCommand removes commands that match
 * a given one.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;

namespace UpdateServer
{
    class UpdateScript
    {
        public List<string> Script { get; protected set; } = new List<string>();
        public List<UpdateCommand> Commands { get; protected set; } = new List<UpdateCommand>();

        public UpdateScript() { }
        public UpdateScript(List<UpdateCommand> coms)
        {
            Commands = coms;
        }

        public int Version
        {
            get
            {
                // Expects a version command in the list; with none, Find yields null and reading
                // Version throws.
                return ((VersionSetCommand)Commands.Find(c => c is VersionSetCommand)).Version;
            }
            set
            {
                // Removing before adding keeps at most one version command, and it moves to the
                // end of the list.
                Commands.RemoveAll(c => c is VersionSetCommand);
                Commands.Add(new VersionSetCommand(value));
            }
        }
        public string Signature { get; internal set; }
        public List<FSEntry> ToFlattenedFSEntries()
        {
            try
            {
                // Only commands that hold a file or folder contribute; a failure returns an empty
                // list instead of throwing.
                return Commands.FindAll(c => c is FSTargetUpdateCommand).Select(c => ((FSTargetUpdateCommand)c).Target).ToList();

            }
            catch
            {
                return new List<FSEntry>();
            }
        }

        public static UpdateScript Parse(string scriptString, string rootDir)
        {
            UpdateScript script = new UpdateScript();
            // Splitting on both characters with empty entries removed handles LF and CRLF endings
            // and drops blank lines.
            script.Script = scriptString.Split(new char[] { '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries).ToList();
            foreach (var c in script.Script)
            {
                var command = UpdateCommand.Parse(c, rootDir);
                if (command != null)
                    script.Commands.Add(command);
            }
            return script;
        }


        public static UpdateScript Read(string updateDir)
        {
            return UpdateScript.Parse(File.ReadAllText(Path.Combine(updateDir, "UpdateScript.txt")), updateDir);
        }
        public long estimateUpdateSize()
        {
            // Net change in bytes, since deletions report negative sizes: a 300-byte copy plus a
            // 100-byte deletion gives 200.
            return Commands.Sum((c) => c is FSTargetUpdateCommand ? ((FSTargetUpdateCommand)c).UpdateSize() : 0);
        }

        /// <summary>
        /// Removes every command for which ActionIsSameTo matches, collecting them first so the
        /// list is not changed while it is being walked.
        /// </summary>
        internal void SupressCommand(UpdateCommand targetCommand)
        {
            if (targetCommand is SuppressCommand) return;

            List<UpdateCommand> suppresses = new List<UpdateCommand>();
            foreach (UpdateCommand c in Commands)
                if (c.ActionIsSameTo(targetCommand))
                    suppresses.Add(c);

            foreach (UpdateCommand c in suppresses)
                Commands.Remove(c);
                
        }
    }
}
