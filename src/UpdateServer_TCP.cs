using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.Contracts;
using System.Drawing;
using System.Linq;
using System.Security.Permissions;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Net;
using System.Net.Sockets;
using System.IO;
using Microsoft.Win32;
using Ionic.Zip;

namespace UpdateServer
{
    public class UpdateServer_TCP
    {
        private bool ExitRequest = false;
        private string Status = "Ready";
        private string OverAllProg = "0";
        private string StepProg = "0";
        private string TimeRemainingStr = "--";
        Dictionary<string, string> InputArgs = new Dictionary<string, string>();

        public void Run()
        {
            Socket serverSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            serverSocket.Bind(new IPEndPoint(IPAddress.Loopback, 5095));

            var streamClientMre = new ManualResetEvent(false);

            serverSocket.Listen(100);
            while (true)
            {
                streamClientMre.Reset();

                serverSocket.BeginAccept(result =>
                {
                    streamClientMre.Set();
                    Socket clientSocket;
                    try
                    {
                        clientSocket = ((Socket)result.AsyncState).EndAccept(result);
                    }
                    catch (ObjectDisposedException)
                    {
                        return; // the server has ended and closed its socket
                    }
                    NetworkStream stream = new NetworkStream(clientSocket);
                    stream.ReadTimeout = 100;

                    List<byte> receivedBytes = new List<byte>();
                    while (true)
                    {
                        try
                        {
                            int thisByte = stream.ReadByte();
                            if (thisByte >= 0)
                            {
                                receivedBytes.Add((byte)thisByte);
                                if (thisByte == ';')
                                {
                                    break;
                                }
                            }
                            else
                            {
                                break;
                            }
                        }
                        catch
                        {
                            break;
                        }
                    }
                    string str = new UTF8Encoding().GetString(receivedBytes.ToArray());
                    string reply = ProcessCom(str);
                    try
                    {
                        clientSocket.Send(new UTF8Encoding().GetBytes(reply));
                        clientSocket.Close();
                    }
                    catch
                    {
                        MessageBox.Show(@"The update client isn't responding. The process will now abort, leaving any changes made to the system incomplete.");
                    }
                }, serverSocket);

                while (!streamClientMre.WaitOne(30))
                {
                    if (ExitRequest)
                    {
                        // Frees the port for the next server, as in "thread" mode.
                        serverSocket.Close();
                        return;
                    }
                    Application.DoEvents();
                }
            }
        }

        string ProcessCom(string com)
        {
            if (com == "status")
                return Status;
            else if (com == "end")
            {
                ExitRequest = true;
            }
            else if (com == "overall prog")
                return OverAllProg;
            else if (com == "step prog")
                return StepProg;
            else if (com == "time remaining")
                return TimeRemainingStr;
            else if (com.StartsWith("begin"))
            {
                InputArgs = new Dictionary<string, string>();
                var pairs = com.Split(new[] {' '}, 2)[1].Split(new[] {Nouns.Comma}, StringSplitOptions.RemoveEmptyEntries);
                foreach (var t in pairs)
                {
                    var keyValue = t.Split(new[] {Nouns.Equal}, StringSplitOptions.None);
                    InputArgs.Add(keyValue[0], keyValue[1]);
                }
                Status = "Starting the installation...";
                OverAllProg = "--";
                StepProg = "--";
                TimeRemainingStr = "--";
                new Thread(() =>
                {
                    try
                    {
                        InstallSequence();
                    }
                    catch (UnauthorizedAccessException)
                    {
                        MessageBox.Show("The installation has stopped because the package installer was denied access to write in the selected directory.");
                        Status = "failed";
                    }
                    catch (ExecutionEngineException e)
                    {
                        MessageBox.Show("The installation has stopped because" + e.Message);
                        Status = "failed";
                    }
                }).Start();
            }
            return "";
        }

        void InstallSequence()
        {
            Status = "Starting the installation process";
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls;

            List<Dictionary<string, string>> Files = new List<Dictionary<string, string>>();
            List<Dictionary<string, string>> Updates = new List<Dictionary<string, string>>();
            long totalSize = 0;
            for (int i = Convert.ToInt32(InputArgs[Args.CurrentVersion]) + 1; i <= Convert.ToInt32(InputArgs[Args.LatestVersion]); i++)
            {
                for (int j = 0; j < Convert.ToInt16(CommonFunctions.getParamFromSummary(InputArgs[Args.vSummary[i]], Args.ZipParts, "--")); j++)
                {
                    var fa = new Dictionary<string, string>();
                    fa["source"] = CommonFunctions.getUpdatePackageUri(InputArgs[Args.ProjectRoot], i, j);
                    string fn = Path.GetFileName(fa["source"]);
                    fa.Add("target", Path.Combine(Path.Combine(Path.Combine(InputArgs[Args.InstallationRoot], "PackageUpdates"), (i == 1 ? "Release" : "Update " + (i - 1))).Replace(@"\\", @"\"), fn));
                    fa.Add("correct hash", CommonFunctions.getParamFromSummary(InputArgs[Args.vSummary[i]], Path.GetExtension(fa["target"]).Substring(1) + " hash", "--"));
                    fa["existing hash"] = Nouns.Unknown;
                    fa["zip size"] = CommonFunctions.getParamFromSummary(InputArgs[Args.vSummary[i]], Path.GetExtension(fa["target"]).Substring(1) + " size", "--");
                    fa["zip size"] = fa["zip size"].Replace(" ", "");
                    fa["zip size"] = fa["zip size"].Substring(0, fa["zip size"].IndexOf("M"));
                    fa["zip size"] = ((Int64)(Convert.ToDouble(fa["zip size"]) * (1024 * 1024))).ToString();
                    totalSize += Convert.ToInt32(fa["zip size"]);
                    if (File.Exists(fa["target"]))
                    {
                        fa["existing hash"] = CommonFunctions.ComputeFileHashString(fa["target"]);//Files were good in the previous attempt (it means we are trying again after the domwnload failure)
                    }
                    Files.Add(fa);
                    if (j == 0)
                    {
                        Directory.CreateDirectory(Path.GetDirectoryName(fa["target"]));
                        File.WriteAllText(Path.Combine(Path.GetDirectoryName(fa["target"]), "UpdateScript.txt"), InputArgs[Args.vSummary[i]]);
                        fa.Add("update script", InputArgs[Args.vSummary[i]]);
                        Updates.Add(fa);
                    }
                }
            }
            ServicePointManager.DefaultConnectionLimit = Files.Count;

            List<ManualResetEvent> collectiveMre = new List<ManualResetEvent>();
            var totalBytesDownloaded = new Dictionary<FileDownloaderAndCopier, long>();
            long totalBytesCopied = 0;
            var cdclients = new List<FileDownloaderAndCopier>();

            foreach (var file in Files)
            {
                FileDownloaderAndCopier cdClient = new FileDownloaderAndCopier();
                var mre = new ManualResetEvent(false);
                collectiveMre.Add(mre);
                cdClient.DownloadOrCopyProgressChanged += (sender, e) =>
                {
                    totalBytesDownloaded[cdClient] = e.BytesReceived;
                };
                cdClient.DownloadOrCopyDataCompleted += (sender, e) =>
                {
                    if (totalBytesDownloaded[cdClient] == 0)
                        totalBytesDownloaded[cdClient] = e.Result.Length;
                    totalBytesCopied += e.Result.Length;
                    Directory.CreateDirectory(Path.GetDirectoryName(file["target"]));
                    File.WriteAllBytes(file["target"], e.Result);
                    mre.Set();
                };
                if (file["correct hash"].ToLower() == file["existing hash"].ToLower())
                {
                    totalBytesDownloaded[cdClient] = Convert.ToInt32(file["zip size"]);
                    totalBytesCopied += Convert.ToInt32(file["zip size"]);
                    mre.Set();
                    continue;
                }
                cdclients.Add(cdClient);
                cdClient.DownloadOrCopyDataAsyncInitialize(file["source"], Path.Combine(InputArgs[Args.InstallationRoot], "PackageUpdates"));
                totalBytesDownloaded[cdClient] = 0;
            }
            foreach (var cdClient in cdclients)
            {
                cdClient.DownloadOrCopyDataAsyncBegin();
            }
            Status = "Downloading packages";

            foreach (var mre in collectiveMre)
            {
                while (!mre.WaitOne(30))
                {
                    long bytesDownloaded = 0;
                    try
                    {
                        foreach (var kvp in totalBytesDownloaded)
                        {
                            bytesDownloaded += kvp.Value;
                        }
                        Status = "Downloading packages (" + Math.Round((double)bytesDownloaded / (1024 * 1024), 1) + " MB of " + Math.Round((double)totalSize / (1024 * 1024), 1) + " MB)";
                        StepProg = ((int)Math.Round((((bytesDownloaded + totalBytesCopied) * 100.0) / (totalSize * 2)), 0)).ToString();
                        OverAllProg = Math.Round(Convert.ToDouble(StepProg) / 3 * 2, 0).ToString();
                    }
                    catch { }
                }
            }
            InputArgs[Args.ExecutionComs] = "";
            if (InputArgs[Args.InstallationType] == Nouns.InstallationType_MakePackage)//creating an installation package
            {
                File.WriteAllText(Path.Combine(InputArgs[Args.InstallationRoot], @"PackageUpdates\Summary.txt"), InputArgs[Args.ProjectSummary]);
                File.Copy(Application.ExecutablePath, Path.Combine(InputArgs[Args.InstallationRoot], Nouns.SetupDotExe_Name), true);
                try
                {
                    File.Copy(Path.Combine(Application.StartupPath, @"PackageUpdates\Icon.png"), Path.Combine(InputArgs[Args.InstallationRoot], @"PackageUpdates\Icon.png"));
                }
                catch { }
                try
                { File.Copy(Path.Combine(Application.StartupPath, @"Icon.png"), Path.Combine(InputArgs[Args.InstallationRoot], @"PackageUpdates\Icon.png")); }
                catch { }
                File.Delete(Path.Combine(InputArgs[Args.InstallationRoot], "Icon.png"));
                InputArgs[Args.ExecutionComs] = new ExecuteFileCommand(new URLItem(InputArgs[Args.InstallationRoot]), false, ExecuteFileCommand.ExeType.URL, ExecuteFileCommand.Platform.Any).ToString();
            }
            else
            { //extraxt files
                Status = "Extracting files";
                for (int i = 0; i < Updates.Count; i++)
                {
                    var fil = Updates[i];
                    var zp = new ZipFile(fil["target"]);
                    zp.ExtractProgress += (sender, e) =>
                    {
                        if (e.EventType == ZipProgressEventType.Extracting_EntryBytesWritten)
                        {
                            OverAllProg = Math.Round(66 + (i + e.BytesTransferred / (double)e.TotalBytesToTransfer) / Updates.Count * 16.5, 0).ToString();
                            StepProg = Math.Round((e.BytesTransferred / (double)e.TotalBytesToTransfer) * 100, 0).ToString();
                        }
                    };
                    zp.ExtractAll(Path.GetDirectoryName(fil["target"]), ExtractExistingFileAction.OverwriteSilently);
                    zp.Dispose();
                }
                Status = "Copying files and applying updates";
                var deferredCommands = "";

                var usps = new List<UpdateScript>();//Update Scripts
                {//Parsing Scripts
                    for (int i = 0; i < Updates.Count; i++)
                    {
                        var fil = Updates[i];
                        var us = UpdateScript.Parse(fil["update script"], Path.GetDirectoryName(fil["target"]));
                        usps.Add(us);
                    }
                }
                {//Suppressing 
                    for (int i = 0; i < usps.Count; i++)
                    {
                        foreach (var c in usps[i].Commands)
                        {
                            if (c is SuppressCommand)
                            {
                                foreach (var t in usps)
                                {
                                    if (t == usps[i]) continue;
                                    t.SupressCommand(((SuppressCommand)c).TargetCommand);
                                }
                            }
                        }
                    }
                }
                for (int i = 0; i < Updates.Count; i++)
                {
                    var fil = Updates[i];
                    var us = usps[i];
                    for (var j = 0; j < us.Commands.Count; j++)
                    {
                        var udc = us.Commands[j];
                        if (udc is ExecuteFileCommand)
                        {
                            if (((ExecuteFileCommand)udc).ExecutionType == ExecuteFileCommand.ExeType.Installation)
                                udc.ExecuteUpdate(Path.GetDirectoryName(fil["target"]), InputArgs[Args.InstallationRoot]);
                            else
                            {
                                deferredCommands += udc + Nouns.LineBreak;//Any commands that result in an installation are surpressed and pushed for execution after the application has been installed.
                            }
                        }
                        else if (udc is MakeDesktopShortcutCommand)
                        { //All Dektop Shortcut commands are aggregated and executed after the installation is complete.
                            deferredCommands += udc + Nouns.LineBreak;
                        }
                        else
                            udc.ExecuteUpdate(Path.GetDirectoryName(fil["target"]), InputArgs[Args.InstallationRoot]);
                        OverAllProg = Math.Round(82.5 + (i + j / (double)us.Commands.Count) / Updates.Count * 17.5, 0).ToString();
                        StepProg = Math.Round(j / (double)us.Commands.Count * 100, 0).ToString();
                    }
                    //Update Version Summary.txt file
                    InputArgs[Args.ExecutionComs] = deferredCommands;
                    var summaryPath = Path.Combine(InputArgs[Args.InstallationRoot], @"PackageUpdates\Summary.txt");
                    File.WriteAllText(summaryPath, "");
                    File.AppendAllText(summaryPath, Args.ApplicationTitle + " = " + InputArgs[Args.ApplicationTitle] + "\r\n");
                    File.AppendAllText(summaryPath, Args.AppID + " = " + InputArgs[Args.AppID] + "\r\n");
                    File.AppendAllText(summaryPath, Args.About + " = " + InputArgs[Args.About] + "\r\n");
                    File.AppendAllText(summaryPath, Args.Company + " = " + InputArgs[Args.Company] + "\r\n");
                    File.AppendAllText(summaryPath, Args.CurrentVersion + " = " + CommonFunctions.getParamFromSummary(fil["update script"], "version", "--") + "\r\n");
                    File.AppendAllText(summaryPath, Args.WhatsNew + " = " + CommonFunctions.getParamFromSummary(fil["update script"], Args.WhatsNew, "--") + "\r\n");
                    File.AppendAllText(summaryPath, Args.PublishedOn + " = " + CommonFunctions.getParamFromSummary(fil["update script"], "Published on", "--") + "\r\n");
                    File.AppendAllText(summaryPath, Args.LastUpdated + " = " + CommonFunctions.getParamFromSummary(fil["update script"], "Published on", "--") + "\r\n");

                    //Try to copy the UpdateServer/Uninstaller to the installation folder
                    try
                    {//Install Files and Regsitry Keys
                        //copy self (uninstaller and updater)
                        try
                        {
                            if (File.Exists(Path.Combine(InputArgs[Args.InstallationRoot], Nouns.UninstallDotExe_Name)))
                                File.Delete(Path.Combine(InputArgs[Args.InstallationRoot], Nouns.UninstallDotExe_Name));
                            File.Copy(Application.ExecutablePath, Path.Combine(InputArgs[Args.InstallationRoot], Nouns.UninstallDotExe_Name));
                            if (File.Exists(Path.Combine(InputArgs[Args.InstallationRoot], Nouns.UpdateDotExe_Name)))
                                File.Delete(Path.Combine(InputArgs[Args.InstallationRoot], Nouns.UpdateDotExe_Name));
                            File.Copy(Application.ExecutablePath, Path.Combine(InputArgs[Args.InstallationRoot], Nouns.UpdateDotExe_Name));
                        }
                        catch { }
                        if (InputArgs[Args.UserAccess] == Nouns.UserAccess_Multiple)//Installing for all users
                        {
                            var hklm = Registry.LocalMachine;
                            var software = hklm.OpenSubKey(@"Software\Classes\RENROTOR UpdateServer\" + InputArgs[Args.AppID], true);
                            if (software == null)
                                software = hklm.CreateSubKey(@"Software\Classes\RENROTOR UpdateServer\" + InputArgs[Args.AppID], RegistryKeyPermissionCheck.ReadWriteSubTree);
                            software.SetValue("Path", InputArgs[Args.InstallationRoot]);
                            software.Close();
                            //Creating An Uninstaller entry in the Add/Remove Programs List
                            CreateUninstaller(InputArgs[Args.AppID], InputArgs[Args.ApplicationTitle], InputArgs[Args.Company], CommonFunctions.getParamFromSummary(fil["update script"], Args.Version, "--"), Path.Combine(InputArgs[Args.InstallationRoot], Nouns.UninstallDotExe_Name));
                        }
                        else//installing only for the current user
                        {
                            var hkcu = Registry.CurrentUser;
                            var software = hkcu.OpenSubKey(@"Software\RENROTOR UpdateServer\" + InputArgs[Args.AppID], true);
                            if (software == null)
                                software = hkcu.CreateSubKey(@"Software\RENROTOR UpdateServer\" + InputArgs[Args.AppID], RegistryKeyPermissionCheck.ReadWriteSubTree);
                            software.SetValue("Path", InputArgs[Args.InstallationRoot]);
                            software.Close();
                        }
                    }
                    catch (UnauthorizedAccessException)
                    {
                        throw new ExecutionEngineException(" the isntaller was denied the access to write to the system registry");
                    }
                }
                //Removing any backup files created for the download update
                Status = "Removing backup files";
                StepProg = "0";
                OverAllProg = "99";
                for (int i = 0; i < Updates.Count; i++)
                {
                    var fil = Updates[i];

                    Directory.Delete(Path.GetDirectoryName(fil["target"]), true);
                }
                //copy icon.png
                try
                {
                    File.Copy(Path.Combine(Application.StartupPath, @"PackageUpdates\Icon.png"), Path.Combine(InputArgs[Args.InstallationRoot], @"PackageUpdates\Icon.png"));
                }
                catch { }
            }

            File.Delete(Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "Icon.png"));

            Status = "end ";
            foreach (var k in InputArgs.Keys)
            {
                Status += k + Nouns.Equal + InputArgs[k] + Nouns.Comma;
            }
            ProcessCom(Status);
        }

        void CreateUninstaller(string UninstallGuid, string title, string company, string version, string uninstaller)
        {
            RegistryKey localMachine = Registry.LocalMachine;
            var regKey = localMachine.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Uninstall" + UninstallGuid, true);
            if (regKey == null)
                regKey = localMachine.CreateSubKey(@"Software\Microsoft\Windows\CurrentVersion\Uninstall\" + UninstallGuid, RegistryKeyPermissionCheck.ReadWriteSubTree);
            if (regKey == null)//installation error - failed to make key anywhere
            {
                return;
            }
            regKey.SetValue("DisplayName", title);
            regKey.SetValue("ApplicationVersion", version);
            regKey.SetValue("Publisher", company);
            regKey.SetValue("DisplayIcon", uninstaller);
            regKey.SetValue("DisplayVersion", version);
            regKey.SetValue("InstallDate", DateTime.Now.ToString("yyyyMMdd"));
            regKey.SetValue("UninstallString", uninstaller);
            regKey.Close();
        }
    }
}
