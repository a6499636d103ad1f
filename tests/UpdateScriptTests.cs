using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UpdateServer;
using Xunit;

namespace PackageManager.Tests
{
    public class UpdateScriptTests : IDisposable
    {
        readonly string root = Path.Combine(Path.GetTempPath(), "pm-script-" + Guid.NewGuid());

        public UpdateScriptTests()
        {
            Directory.CreateDirectory(Path.Combine(root, "bin"));
            File.WriteAllText(Path.Combine(root, "bin", "a.txt"), "alpha");
        }

        public void Dispose()
        {
            Directory.Delete(root, true);
        }

        FileItem file(string rel, string md5 = null)
        {
            var item = new FileItem(Path.Combine(root, rel), rel);
            if (md5 != null) item.MD5 = md5;
            return item;
        }

        [Fact]
        public void WrittenScriptParsesBackToTheSameCommands()
        {
            var a = Path.Combine("bin", "a.txt");
            var script = new UpdateScript(new List<UpdateCommand>
            {
                new MakeDirectoryCommand(new DirectoryItem(Path.Combine(root, "bin"), "bin")),
                new UpdateOrCopyCommand(file(a)),
                new DeleteFileCommand(file("old file.txt", "0123abcd")),
                new DeleteDirectoryCommand(new DirectoryItem(Path.Combine(root, "gone"), "gone")),
                new MakeDesktopShortcutCommand(file(a), "My App"),
                new ExecuteFileCommand(file(a), true, ExecuteFileCommand.ExeType.Installation, ExecuteFileCommand.Platform.x64),
                new ExecuteFileCommand(new URLItem("https://updates.example/"), false, ExecuteFileCommand.ExeType.Open, ExecuteFileCommand.Platform.Any),
                new SuppressCommand(new DeleteFileCommand(file("older.txt", "ffff"))),
            });
            script.Version = 3;
            var lines = script.Commands.Select(c => c.Serialize()).ToList();

            var parsed = UpdateScript.Parse("Whats New = notes\r\n" + string.Join("\r\n", lines), root);

            Assert.Equal(lines, parsed.Commands.Select(c => c.Serialize()).ToList());
            Assert.Equal(3, parsed.Version);
            Assert.Equal("My App", ((MakeDesktopShortcutCommand)parsed.Commands[4]).ShortcutName);
        }

        [Fact]
        public void RenamedEntriesFollowTheirFiles()
        {
            var item = new FileItem(Path.Combine(root, "bin", "a.txt")) { Parent = new DirectoryItem(Path.Combine(root, "bin"), "bin") };
            item.Name = "b.txt";
            Assert.Equal(5, item.getSize());
            Assert.Equal(Path.Combine("bin", "b.txt"), item.RelativePath);

            var folder = new DirectoryItem(Path.Combine(root, "bin"), null);
            folder.Name = "lib";
            Assert.Equal("lib", folder.Name);
            Assert.Equal(5, folder.getSize());
        }

        [Fact]
        public void ParseRefusesAWrongHashAndAPathOutsideTheRoot()
        {
            Assert.Throws<Exception>(() => UpdateScript.Parse("copy 00000000000000000000000000000000 " + Path.Combine("bin", "a.txt"), root));
            Assert.Throws<InvalidDataException>(() => UpdateScript.Parse("rmfile abc " + Path.Combine("..", "x.txt"), root));
            Assert.Throws<InvalidDataException>(() => UpdateScript.Parse("mkdir " + Path.Combine("..", Path.GetFileName(root) + "2"), root));
        }

        [Fact]
        public void SuppressRemovesTheMatchingCommandFromAnotherScript()
        {
            var first = UpdateScript.Parse("rmfile 11 x.txt\r\nrmfile 22 x.txt\r\nmkdir bin", root);
            var second = UpdateScript.Parse("suppress rmfile 11 x.txt\r\nsuppress unknown line", root);

            first.SupressCommand(((SuppressCommand)second.Commands.Single()).TargetCommand);

            Assert.Equal(new[] { "rmfile 22 x.txt", "mkdir bin" }, first.Commands.Select(c => c.Serialize()));
        }
    }
}
