using System;
using System.IO;
using Ionic.Zip;
using Microsoft.Win32;

namespace UpdateServer
{
    public class Uninstaller
    {
        public void Run(string AppID, string installationRoot, bool adminMode)
        {
            if (AppID == "") return;
            if (installationRoot == "") return;
            //Delete Registry Keys
            if (adminMode)//all-user registry
            {
                var hklm = Registry.LocalMachine;
                hklm.DeleteSubKeyTree(@"Software\Classes\RENROTOR UpdateServer\" + AppID);
                hklm.DeleteSubKeyTree(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\" + @"\" + AppID);
            }
            else//current user registry
            {
                var hkcu = Registry.CurrentUser;
                hkcu.DeleteSubKeyTree(@"Software\RENROTOR UpdateServer\" + AppID);
            }
            //Delete Shortcuts
            if (File.Exists(Path.Combine(installationRoot, @"PackageUpdates\Shortcuts.txt")))
            {
                var shortcuts = File.ReadAllLines(Path.Combine(installationRoot, @"PackageUpdates\Shortcuts.txt"));
                foreach (var link in shortcuts)
                {
                    try
                    {
                        File.Delete(link);
                    }
                    catch { }
                }
            }
            //Delete Files & Folders
            foreach (var f in Directory.GetFiles(installationRoot))
                try { File.Delete(f); }
                catch { }
            foreach (var f in Directory.GetDirectories(installationRoot))
                try
                {
                    Directory.Delete(f, true);
                }
                catch { }

            //after closing the app, Delete the install dir
            var safeRoot = installationRoot.IndexOfAny(new[] { '"', '%' }) < 0;
            for (int i = 1; safeRoot && i < 5; i++)
            {
                var ps = new System.Diagnostics.ProcessStartInfo("cmd.exe",
                    string.Format("/k {0} & {1} & {2}",
                    $"timeout /T {i} /NOBREAK >NUL",//wait some seconds
                    $"rmdir /s /q \"{installationRoot}\"",//delete the folder
                    "exit"));//close the cmd.exe
                ps.UseShellExecute = false;
                ps.CreateNoWindow = true;
                ps.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
                System.Diagnostics.Process.Start(ps);
            }
            Environment.Exit(1);
        }
    }
}
