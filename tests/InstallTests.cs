using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using UpdateServer;
using Xunit;

namespace PackageManager.Tests
{
    public class InstallTests : IDisposable
    {
        readonly TestProject project = new TestProject();

        public InstallTests()
        {
            project.Write("a.txt", "alpha 2");
            File.Delete(Path.Combine(project.Root, "sub", "b.txt"));
            project.Write("c.txt", "gamma");
            project.Publish("second");
        }

        public void Dispose()
        {
            project.Dispose();
        }

        /// <summary>
        /// The exchange AdminInstallerClient has with the server in "thread" mode.
        /// </summary>
        void RunServer(int currentVersion, int latestVersion)
        {
            var server = new Thread(() => new UpdateServer_TCP().Run());
            server.Start();
            TestProject.WaitFor(() => { try { return TestProject.Send("status") == "Ready"; } catch { return false; } }, "the server");

            var args = new Dictionary<string, string>
            {
                [Args.ProjectRoot] = project.Root,
                [Args.ApplicationTitle] = "Demo",
                [Args.AppID] = project.AppID,
                [Args.About] = "About",
                [Args.Company] = "Acme",
                [Args.InstallationType] = currentVersion == 0 ? Nouns.InstallationType_Install : Nouns.InstallationType_Update,
                [Args.UserAccess] = Nouns.UserAccess_Single,
                [Args.InstallationRoot] = project.InstallRoot,
                [Args.CurrentVersion] = currentVersion.ToString(),
                [Args.LatestVersion] = latestVersion.ToString(),
            };
            for (int v = currentVersion + 1; v <= latestVersion; v++)
                args[Args.vSummary[v]] = CommonFunctions.getUpdateSummary(project.Root, v);
            TestProject.Send("begin " + string.Concat(args.Select(kv => kv.Key + Nouns.Equal + kv.Value + Nouns.Comma)));

            string status = "";
            TestProject.WaitFor(() => (status = TestProject.Send("status")).StartsWith("end") || status.StartsWith("failed"), "the installation");
            Assert.StartsWith("end", status);
            Assert.Contains(Args.InstallationRoot + Nouns.Equal + project.InstallRoot, status);
            TestProject.Send("end");
            server.Join();
        }

        string installed(string relativePath)
        {
            var path = Path.Combine(project.InstallRoot, relativePath);
            return File.Exists(path) ? File.ReadAllText(path) : null;
        }

        [Fact]
        public void ServerInstallsThenUpdatesThroughItsProtocol()
        {
            RunServer(0, 1);
            Assert.Equal("alpha", installed("a.txt"));
            Assert.Equal("beta", installed(Path.Combine("sub", "b.txt")));

            RunServer(1, 2);
            Assert.Equal("alpha 2", installed("a.txt"));
            Assert.Null(installed(Path.Combine("sub", "b.txt")));
            Assert.Equal("gamma", installed("c.txt"));
            var summary = installed(Path.Combine("PackageUpdates", "Summary.txt"));
            Assert.Equal("2", CommonFunctions.getParamFromSummary(summary, Args.CurrentVersion, "--"));
            Assert.Equal("second", CommonFunctions.getParamFromSummary(summary, Args.WhatsNew, "--"));
            Assert.True(File.Exists(Path.Combine(project.InstallRoot, Nouns.UninstallDotExe_Name)));
            Assert.True(File.Exists(Path.Combine(project.InstallRoot, Nouns.UpdateDotExe_Name)));
            Assert.False(Directory.Exists(Path.Combine(project.InstallRoot, "PackageUpdates", "Release")));
            using (var key = Registry.CurrentUser.OpenSubKey(@"Software\RENROTOR UpdateServer\" + project.AppID))
                Assert.Equal(project.InstallRoot, key.GetValue("Path"));
        }

        [Fact]
        public void AnAppIconThatIsNeverShownGetsItsDetails()
        {
            var app = new AppIcon(project.Root, "process");
            TestProject.WaitFor(() => app.latestVersion > 0, "the package details");
            Assert.Equal(2, app.latestVersion);
            Assert.Equal("Demo", app.Title);
            Assert.Equal(project.AppID, app.AppID);

            // A summary with no version leaves it unknown, and the other details still come.
            Directory.CreateDirectory(Path.Combine(project.InstallRoot, "PackageUpdates"));
            File.WriteAllText(Path.Combine(project.InstallRoot, "PackageUpdates", "Summary.txt"), "Application Title = Bare\r\n");
            var bare = new AppIcon(project.InstallRoot, "process");
            TestProject.WaitFor(() => bare.Enabled, "the details of a summary without a version");
            Assert.Equal("Bare", bare.Title);
            Assert.Equal(-1, bare.latestVersion);
        }

        [Fact]
        public void UninstallModeRemovesTheKeyTheShortcutsAndTheFolder()
        {
            RunServer(0, 2);
            var shortcut = Path.Combine(Path.GetTempPath(), "pm-shortcut-" + Guid.NewGuid() + ".lnk");
            File.WriteAllText(shortcut, "");
            File.WriteAllText(Path.Combine(project.InstallRoot, "PackageUpdates", "Shortcuts.txt"), shortcut + "\r\n");

            var psi = new ProcessStartInfo("mono", string.Format("\"{0}\" mode uninstall appid \"{1}\" adminmode false isntallationroot \"{2}\"",
                typeof(UpdateCreator).Assembly.Location, project.AppID, project.InstallRoot));
            psi.UseShellExecute = false;
            psi.EnvironmentVariables["PATH"] = TestProject.Stubs + ":" + Environment.GetEnvironmentVariable("PATH");
            using (var uninstaller = Process.Start(psi))
                Assert.True(uninstaller.WaitForExit(60000));

            Assert.False(File.Exists(shortcut));
            TestProject.WaitFor(() => !Directory.Exists(project.InstallRoot), "the folder to go");
            Assert.DoesNotContain(project.AppID, Registry.CurrentUser.OpenSubKey(@"Software\RENROTOR UpdateServer").GetSubKeyNames());
        }

        /// <summary>
        /// An install wizard for the project, shown on its own UI thread.
        /// </summary>
        class Wizard
        {
            Installer form;
            readonly Thread ui;

            public Wizard(string projectRoot, string installationType)
            {
                var shown = new ManualResetEvent(false);
                ui = new Thread(() =>
                {
                    var app = new AppIcon(projectRoot, "thread");
                    // The card is enabled again when its details are all set.
                    TestProject.WaitFor(() => app.Enabled && app.latestVersion > 0, "the package details");
                    if (installationType != null)
                    {
                        app.curVersion = 0;
                        app.InstallationType = installationType;
                    }
                    form = new Installer { app = app };
                    form.Shown += (s, e) => shown.Set();
                    Application.Run(form);
                });
                ui.SetApartmentState(ApartmentState.STA);
                ui.Start();
                Assert.True(shown.WaitOne(30000));
            }

            public T Do<T>(Func<T> func)
            {
                return (T)form.Invoke(func);
            }

            public Control Find(string name)
            {
                return Do(() => form.Controls.Find(name, true).FirstOrDefault());
            }

            public bool NextEnabled
            {
                get { return Do(() => Find("nextB").Enabled); }
            }

            public void Next()
            {
                TestProject.WaitFor(() => NextEnabled, "Next");
                Do(() => { ((Button)Find("nextB")).PerformClick(); return 0; });
            }

            public void SetText(string name, string text)
            {
                Do(() => Find(name).Text = text);
            }

            public string Finish()
            {
                TestProject.WaitFor(() => Find("resultL") != null, "the complete step");
                var result = Do(() => Find("resultL").Text);
                Next();
                ui.Join();
                return result;
            }
        }

        [Fact]
        public void WizardInstallsForThisUserAndMakesTheDesktopShortcut()
        {
            var shortcutName = "pm test " + Guid.NewGuid();
            File.AppendAllText(Path.Combine(project.Root, "PackageUpdates", "Release", "UpdateScript.txt"),
                new MakeDesktopShortcutCommand(new FileItem(Path.Combine(project.Root, "a.txt"), "a.txt"), shortcutName).Serialize() + "\r\n");
            // Version 2 without its size: the About step counts it as nothing.
            var script2 = Path.Combine(project.Root, "PackageUpdates", "Update 1", "UpdateScript.txt");
            File.WriteAllLines(script2, File.ReadAllLines(script2).Where(l => !l.StartsWith(Args.UpdateSize)));

            var wizard = new Wizard(project.Root, null);
            wizard.Next();
            Assert.NotNull(wizard.Find("thisUserRB"));
            Assert.False(wizard.NextEnabled);
            wizard.Do(() => ((RadioButton)wizard.Find("thisUserRB")).Checked = true);
            Assert.True(wizard.NextEnabled);
            wizard.Next();
            wizard.SetText("folderTB", "");
            Assert.False(wizard.NextEnabled);
            wizard.SetText("folderTB", project.InstallRoot);
            wizard.Next();

            Assert.Equal("Installation finished successfully", wizard.Finish());
            Assert.Equal("gamma", installed("c.txt"));
            var shortcuts = File.ReadAllLines(Path.Combine(project.InstallRoot, "PackageUpdates", "Shortcuts.txt"));
            Assert.Equal(shortcutName + ".lnk", Path.GetFileName(shortcuts.Single()));
            Assert.Contains(Path.Combine(project.InstallRoot, "a.txt"), File.ReadAllText(shortcuts[0]));
            File.Delete(shortcuts[0]);
        }

        [Fact]
        public void WizardStopsOnceWhenTheServerStaysReady()
        {
            // A server that answers every message with its idle state, as one that never began.
            var listener = new TcpListener(IPAddress.Loopback, 5095);
            listener.Start();
            new Thread(() =>
            {
                try
                {
                    while (true)
                        using (var client = listener.AcceptTcpClient())
                        {
                            var stream = client.GetStream();
                            stream.ReadTimeout = 100;
                            try { while (stream.ReadByte() >= 0) { } } catch (IOException) { }
                            stream.Write(Encoding.UTF8.GetBytes("Ready"), 0, 5);
                        }
                }
                catch (Exception) { }
            }) { IsBackground = true }.Start();

            var wizard = new Wizard(project.Root, null);
            wizard.Next();
            wizard.Do(() => ((RadioButton)wizard.Find("thisUserRB")).Checked = true);
            wizard.Next();
            wizard.SetText("folderTB", project.InstallRoot);
            wizard.Next();

            Func<Form> message = () => wizard.Do(() => Application.OpenForms.OfType<Form>().FirstOrDefault(f => !(f is Installer)));
            TestProject.WaitFor(() => message() != null, "the failure message");
            wizard.Do(() => { message().Close(); return 0; });
            Thread.Sleep(1000);
            Assert.Null(message());
            Assert.Equal("Installtion failed", wizard.Do(() => wizard.Find("statusL").Text));
            listener.Stop();
            wizard.Next();
            Assert.Equal("--", wizard.Finish());
        }

        [Fact]
        public void WizardMakesAnOfflineInstallerThatIsAProjectRoot()
        {
            var wizard = new Wizard(project.Root, Nouns.InstallationType_MakePackage);
            wizard.Next();
            wizard.SetText("folderTB", project.InstallRoot);
            wizard.Next();

            Assert.Equal("Installation finished successfully", wizard.Finish());
            Assert.True(File.Exists(Path.Combine(project.InstallRoot, Nouns.SetupDotExe_Name)));
            Assert.Equal(project.AppID, CommonFunctions.getParamFromSummary(CommonFunctions.getProjectSummary(project.InstallRoot), Args.AppID, "--"));
            Assert.Equal(CommonFunctions.getUpdateSummary(project.Root, 2), CommonFunctions.getUpdateSummary(project.InstallRoot, 2));
            Assert.True(File.Exists(CommonFunctions.getUpdatePackageUri(project.InstallRoot, 2, 0)));
        }
    }
}
