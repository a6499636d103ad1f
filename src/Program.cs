/*
 * Acts as the entry point for several tools that share one executable. It first registers a
 * resolver that loads missing assemblies from embedded resources and enables TLS 1.0 through 1.2.
 * It then reads the command line as key/value pairs. When no mode is given, the mode is inferred
 * from the executable's file name. The chosen mode decides whether the program runs the apps
 * explorer, the TCP update server, the update creator, an uninstall, or an offline setup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Net;
using System.IO.Compression;
using System.IO;
using System.Runtime.InteropServices;
using System.Drawing.Text;
using Ionic.Zip;

namespace UpdateServer
{
    static class Program
    {
        [STAThread]
        static void Main(string[] commandLine)
        {
            Run(commandLine);
        }

        static void Run(string[] commandLine)
        {
            // Registered before any other work, so a dependency the runtime cannot find beside the
            // executable is served from the embedded resources.
            AppDomain.CurrentDomain.AssemblyResolve += CurrentDomain_AssemblyResolve;
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12 | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls;

            Dictionary<string, string> args = new Dictionary<string, string>();

            // Arguments alternate key and value: "mode uninstall appid X" gives mode→uninstall and
            // appid→X. A repeated key makes `Add` throw.
            for (int i = 0; i < commandLine.Length; i += 2)
            {
                args.Add(commandLine[i], commandLine[i + 1]);
            }

            // These two keys are always overwritten, so the command line cannot set them.
            args["externalprocessmode"] = "process";

            args["projectroot"] = Application.StartupPath;

            if (!args.ContainsKey("mode"))
            {
                string appName = Path.GetFileNameWithoutExtension(Application.ExecutablePath).ToLower();

                // Spaces are ignored here, so a file named "Update Creator.exe" becomes
                // "updatecreator" and selects creator mode.
                if (appName.Replace(" ", "") == "updatecreator" || appName.Replace(" ", "") == "updatemaker" || appName.Replace(" ", "") == "updatemanager")
                {
                    args["mode"] = "creator";
                }
                else if (appName.StartsWith("update") || appName.StartsWith("install"))
                {
                    CommonFunctions.checkIfWeCanWrite(args);
                    args["mode"] = "installer";
                    // The search key is the AppID from the project summary in the startup folder.
                    // If there is none, it is the second space-separated word of the name ("update
                    // myapp" gives "myapp"). Failing that, it is the startup path for "update…"
                    // names or empty for "install…" names.
                    args["searchkey"] = CommonFunctions.getParamFromSummary(CommonFunctions.getProjectSummary(args["projectroot"]), Args.AppID, Nouns.Unknown);
                    if (args["searchkey"] == Nouns.Unknown)
                    {
                        if (appName.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).Length > 1)
                        {
                            args["searchkey"] = appName.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)[1].Trim();
                        }
                        else
                        {
                            if (appName.StartsWith("update"))
                                args["searchkey"] = Application.StartupPath;
                            else
                                args["searchkey"] = "";
                        }
                    }
                }
                else if (appName == "setup")
                {
                    args["mode"] = "setup";
                }
                else if (appName == "uninstall")
                {
                    CommonFunctions.checkIfWeCanWrite(args);
                    args["mode"] = "uninstall";
                }
                else
                {
                    // Any other file name falls back to installer mode with no search key, so
                    // `searchKey` below stays empty.
                    args["mode"] = "installer";
                }
            }

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            // A mode matching none of these branches ends `Run` without showing anything.
            if (args["mode"] == "installer")
            {
                string searchKey = "";

                if (args.ContainsKey("searchkey"))
                {
                    searchKey = args["searchkey"];
                }

                AppsExplorer appsExplorer = new AppsExplorer(searchKey, args["externalprocessmode"]);
                appsExplorer.StartPosition = FormStartPosition.CenterScreen;

                Application.Run(appsExplorer);
            }
            else if (args["mode"] == "server")
            {
                new UpdateServer_TCP().Run();
            }
            else if (args["mode"] == "creator")
            {
                UpdateCreator updateCreator = new UpdateCreator(args["projectroot"]);
                updateCreator.StartPosition = FormStartPosition.CenterScreen;

                Application.Run(updateCreator);
            }
            else if (args["mode"] == "uninstall")
            {
                string appID = "";
                string installationPath = "";
                string adminMode = "";
                // If appid, isntallationroot or adminmode is missing, indexing throws. In that
                // case the uninstall is driven by an `AppIcon` built from the startup folder
                // instead.
                try
                {
                    appID = args["appid"];
                    installationPath = args["isntallationroot"];
                    adminMode = args["adminmode"];
                }
                catch
                {
                    AppIcon appIcon = new AppIcon(Application.StartupPath, args["externalprocessmode"]);
                    appIcon.InvokeUninstallation();
                    return;
                }
                CommonFunctions.checkIfWeCanWrite(args);
                new Uninstaller().Run(appID, installationPath, adminMode == "true");

            }
            else if (args["mode"] == "setup")
            {
                AppIcon appIcon = new AppIcon(Application.StartupPath, args["externalprocessmode"]);
                appIcon.InvokeOfflineInstallation();
            }
        }

        private static System.Reflection.Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {

            // "Ionic.Zip, Version=…" gives "Ionic.Zip", and then "Ionic_Zip" below, which matches
            // the resource naming. A bare name has ".dll" removed instead.
            string name = args.Name.Contains(",") ? args.Name.Substring(0, args.Name.IndexOf(',')) : args.Name.Replace(".dll", "");

            name = name.Replace(".", "_");

            // Requests for satellite resource assemblies are declined rather than looked up among
            // the embedded resources.
            if (name.EndsWith("_resources")) return null;

            var rm = Properties.Resources.ResourceManager; // luanch the resource in your assembley

            byte[] objDLL = (byte[])rm.GetObject(name); // note that your dll at the resource folder

            // An assembly that is not embedded is left to the runtime's own probing.
            return objDLL == null ? null : System.Reflection.Assembly.Load(objDLL);
        }
    }
}
