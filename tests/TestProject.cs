using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using UpdateServer;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PackageManager.Tests
{
    /// <summary>
    /// A project root in a temp folder, published with the update creator, and an install folder
    /// beside it.
    /// </summary>
    public class TestProject : IDisposable
    {
        public readonly string Root;
        public readonly string InstallRoot = Path.Combine(Path.GetTempPath(), "pm-install-" + Guid.NewGuid());

        public TestProject(string title = "Demo", string parentFolder = null)
        {
            Root = Path.Combine(parentFolder ?? Path.GetTempPath(), "pm-project-" + Guid.NewGuid());
            Directory.CreateDirectory(Path.Combine(Root, "sub"));
            Directory.CreateDirectory(Path.Combine(Root, "PackageUpdates"));
            File.WriteAllText(Path.Combine(Root, "PackageUpdates", "Summary.txt"), "Application Title = " + title + "\r\nCompany = Acme\r\n");
            Write("a.txt", "alpha");
            Write(Path.Combine("sub", "b.txt"), "beta");
            Publish("first");
        }

        /// <summary>
        /// This checkout's folder of stand-ins.
        /// </summary>
        public static string Stubs
        {
            get
            {
                var dir = AppDomain.CurrentDomain.BaseDirectory;
                while (!Directory.Exists(Path.Combine(dir, "stubs")))
                    dir = Path.GetDirectoryName(dir.TrimEnd('/'));
                return Path.Combine(dir, "stubs");
            }
        }

        public void Write(string relativePath, string text)
        {
            File.WriteAllText(Path.Combine(Root, relativePath), text);
        }

        public void Publish(string notes)
        {
            using (var creator = new UpdateCreator(Root))
                Assert.True(creator.Publish(notes));
        }

        public string Summary
        {
            get { return CommonFunctions.getProjectSummary(Root); }
        }

        public string AppID
        {
            get { return CommonFunctions.getParamFromSummary(Summary, Args.AppID, "--"); }
        }

        /// <summary>
        /// One message to the install server, as AdminInstallerClient sends it.
        /// </summary>
        public static string Send(string com)
        {
            using (var client = new TcpClient("127.0.0.1", 5095))
            {
                var stream = client.GetStream();
                var bytes = Encoding.UTF8.GetBytes(com);
                stream.Write(bytes, 0, bytes.Length);
                var reply = new List<byte>();
                int b;
                while ((b = stream.ReadByte()) >= 0 && b != ';')
                    reply.Add((byte)b);
                return Encoding.UTF8.GetString(reply.ToArray());
            }
        }

        public static void WaitFor(Func<bool> condition, string what)
        {
            for (int i = 0; i < 600 && !condition(); i++)
                Thread.Sleep(100);
            Assert.True(condition(), "timed out waiting for " + what);
        }

        public void Dispose()
        {
            Registry.CurrentUser.DeleteSubKeyTree(@"Software\RENROTOR UpdateServer\" + AppID, false);
            foreach (var dir in new[] { Root, InstallRoot })
                if (Directory.Exists(dir))
                    Directory.Delete(dir, true);
        }
    }
}
