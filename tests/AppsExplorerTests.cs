using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using UpdateServer;
using Xunit;

namespace PackageManager.Tests
{
    /// <summary>
    /// The package manager window against the stand-in for https://updates.example/, serving a
    /// temp folder with two published projects.
    /// </summary>
    public class AppsExplorerTests : IDisposable
    {
        readonly string served = Path.Combine(Path.GetTempPath(), "pm-served-" + Guid.NewGuid());
        readonly TestProject alpha, beta;
        readonly Process server;

        public AppsExplorerTests()
        {
            Directory.CreateDirectory(Path.Combine(served, "PackageManager"));
            File.WriteAllText(Path.Combine(served, "PackageManager", "Summary.txt"), "Latest Version = 2\r\nlink = https://updates.example/PackageManager/PackageManager.exe\r\n");
            alpha = new TestProject("Alpha Tool", served);
            beta = new TestProject("Beta Suite", served);
            File.WriteAllLines(Path.Combine(served, "projects.txt"), new[] { alpha, beta }.Select(p => "https://updates.example/" + Path.GetFileName(p.Root) + "/"));

            server = Process.Start(new ProcessStartInfo("python3", "\"" + Path.Combine(TestProject.Stubs, "updates-example.py") + "\" \"" + served + "\"")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
            });
            Assert.StartsWith("serving", server.StandardOutput.ReadLine());
        }

        public void Dispose()
        {
            server.Kill();
            server.WaitForExit();
            alpha.Dispose();
            beta.Dispose();
            Directory.Delete(served, true);
        }

        [Fact]
        public void ShowsTheServedPackagesAndSearchNarrowsThem()
        {
            AppsExplorer form = null;
            var shown = new ManualResetEvent(false);
            var ui = new Thread(() =>
            {
                form = new AppsExplorer("", "thread");
                form.Shown += (s, e) => shown.Set();
                Application.Run(form);
            });
            ui.SetApartmentState(ApartmentState.STA);
            ui.IsBackground = true;
            ui.Start();
            Assert.True(shown.WaitOne(30000));

            Func<string[]> cards = () => (string[])form.Invoke((Func<string[]>)(() =>
                form.Controls.Find("appContainerFLP", true)[0].Controls.OfType<AppIcon>().Select(a => a.Title).OrderBy(t => t).ToArray()));
            Action<string> search = text => form.Invoke((Action)(() => form.Controls.Find("searchTB", true)[0].Text = text));

            TestProject.WaitFor(() => cards().SequenceEqual(new[] { "Alpha Tool", "Beta Suite" }), "both cards");
            search("suite");
            Assert.Equal(new[] { "Beta Suite" }, cards());
            search("a*TOOL");
            Assert.Equal(new[] { "Alpha Tool" }, cards());
            search(beta.AppID);
            Assert.Equal(new[] { "Beta Suite" }, cards());
            form.Invoke((Action)(() => form.Dispose()));
        }
    }
}
