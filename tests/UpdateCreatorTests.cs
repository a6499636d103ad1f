using Ionic.Zip;
using System;
using System.IO;
using System.Linq;
using UpdateServer;
using Xunit;

namespace PackageManager.Tests
{
    public class UpdateCreatorTests : IDisposable
    {
        readonly string root = Path.Combine(Path.GetTempPath(), "pm-creator-" + Guid.NewGuid());

        public void Dispose()
        {
            Directory.Delete(root, true);
        }

        string write(string rel, string text)
        {
            string path = Path.Combine(root, rel);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, text);
            return rel;
        }

        bool publish(string notes)
        {
            using (var creator = new UpdateCreator(root))
                return creator.Publish(notes);
        }

        [Fact]
        public void PublishesOnlyTheChangesOfTheNextVersion()
        {
            write(Path.Combine("PackageUpdates", "Summary.txt"), "Application Title = Test App\r\n");
            string a = write(Path.Combine("bin", "a.txt"), "alpha");
            string b = write(Path.Combine("bin", "b.txt"), "beta");
            Assert.True(publish("first"));

            write(a, "alpha 2");
            string oldB = md5(b);
            File.Delete(Path.Combine(root, b));
            string c = write(Path.Combine("bin", "c.txt"), "gamma");
            Assert.True(publish("second\r\nline"));

            string summary = CommonFunctions.getProjectSummary(root);
            Assert.Equal("2", CommonFunctions.getParamFromSummary(summary, Args.CurrentVersion, "--"));

            string v2 = Path.Combine(root, "PackageUpdates", "Update 1");
            string text = File.ReadAllText(Path.Combine(v2, "UpdateScript.txt"));
            var script = UpdateScript.Parse(text, v2);
            Assert.Equal(2, script.Version);
            Assert.Equal(new[] { "copy " + md5(a) + " " + a, "copy " + md5(c) + " " + c, "rmfile " + oldB + " " + b }.OrderBy(s => s),
                script.Commands.Where(k => !(k is VersionSetCommand)).Select(k => k.Serialize()).OrderBy(s => s));

            string zipPath = Path.Combine(v2, "Package.zip");
            using (var zip = ZipFile.Read(zipPath))
                Assert.Equal(new[] { "bin/a.txt", "bin/c.txt" }, zip.EntryFileNames.OrderBy(s => s));
            Assert.Equal(CommonFunctions.ComputeFileHashString(zipPath), CommonFunctions.getParamFromSummary(text, "zip hash", "--"));

            Assert.False(publish("nothing"));
            Assert.False(Directory.Exists(Path.Combine(root, "PackageUpdates", "Update 2")));
        }

        string md5(string rel)
        {
            return CommonFunctions.ComputeFileHashString(Path.Combine(root, rel));
        }
    }
}
