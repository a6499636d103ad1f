/*
 * Shows one package's details, such as title, publisher, latest version, release notes and icon,
 * loaded from a project root, and offers install, update, repair, uninstall and offline-package
 * actions through two context menus. refreshAll fetches the project summary and icon on a
 * background thread, then runs applyDetails on the UI thread, or under a lock when no window
 * exists. applyDetails fills the fields and labels, calls UpdateInstallButtonText to compare the
 * registry-recorded installation with latestVersion, and raises OnDetailsUpdated.
 * InvokeOfflineInstallation and InvokeUninstallation wait on AllReady so the installer or
 * uninstaller only starts once details are loaded.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;

namespace UpdateServer
{
    public partial class AppIcon : UserControl
    {
        public string Title = "";
        public string About = "";
        public string Company = "";
        public string whatsNew = "";
        public string AppID = "";
        public string LastUpdated { get; set; } = "";
        public string ProjectSummary = "";
        public bool InstalledByAdmin = false;

        /// <summary>
        /// Stays -1 when the summary has no numeric version, so the comparison with curVersion
        /// never offers an update.
        /// </summary>
        public int latestVersion { get; set; } = -1;
        /// <summary>
        /// Read from the installed copy's Summary.txt. The repair and offline-package handlers set
        /// it to 0 before opening Installer, which gets this control through its app field.
        /// </summary>
        public int curVersion { get; set; } = 0;
        public Image Icon;
        /// <summary>
        /// Set to Install or Update by UpdateInstallButtonText, and to MakePackage just before the
        /// offline-package dialog opens.
        /// </summary>
        public String InstallationType = Nouns.Unknown;

        /// <summary>
        /// A rooted path makes the refresh loop apply details at once instead of retrying until a
        /// window handle exists.
        /// </summary>
        public string projectRoot = "";
        /// <summary>
        /// Taken from the registry "Path" value of an existing installation. Used to launch the
        /// app, to open its folder and as the uninstall root.
        /// </summary>
        public string updateRoot = "";

        //Called when project details are refreshed and app summaries are ready
        public event EventHandler OnDetailsUpdated;
        private Label label1;
        private TextBox whatsNewB;
        private Label versionL;
        private Label label3;
        private Label lastUpdatedL;
        private Label label2;
        private Panel packImageP;
        private Label label4;
        private Label publisherL;
        private Label titleL;
        private Button installB;
        private ProgressBar statusPB;
        private Label label5;
        private TextBox aboutL;
        private ContextMenuStrip uninstallCMS;
        private ToolStripMenuItem uninstallToolStripMenuItem;
        private ToolStripMenuItem repairToolStripMenuItem;
        private ContextMenuStrip installCMS;
        private ToolStripMenuItem installToolStripMenuItem;
        private ToolStripMenuItem makeOfflineInstallerToolStripMenuItem;
        private ToolStripMenuItem redistributeToolStripMenuItem;
        private ToolStripMenuItem updateToolStripMenuItem;

        /// <summary>
        /// Set after the first refresh finishes applying details, even when the summary was empty.
        /// Nothing here resets it, so after that WaitOne returns at once.
        /// </summary>
        private System.Threading.ManualResetEvent AllReady = new System.Threading.ManualResetEvent(false);
        public AppIcon()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Only the exact value "externalprocessmode" runs the uninstaller in this process. Any
        /// other value starts this executable again with uninstall arguments.
        /// </summary>
        public string externalProcessMode = "";
        /// <summary>
        /// Starts loading details at once, so the control fills itself without a further call.
        /// </summary>
        public AppIcon(string projectRoot, string externalProcesses)
        {
            InitializeComponent();
            externalProcessMode = externalProcesses;
            this.projectRoot = projectRoot;
            refreshAll();
        }

        /// <summary>
        /// Starts a second refresh alongside the constructor's, then blocks the caller until one
        /// has applied details, so Installer sees AppID, versions and InstallationType.
        /// </summary>
        public void InvokeOfflineInstallation()
        {
            refreshAll();
            AllReady.WaitOne();
            installToolStripMenuItem_Click(this, new EventArgs());
        }

        internal void InvokeUninstallation()
        {
            refreshAll();
            AllReady.WaitOne();
            uninstallToolStripMenuItem_Click(this, new EventArgs());
        }

        /// <summary>
        /// Does nothing unless the cursor is Hand, which UpdateInstallButtonText sets only for an
        /// installed, up-to-date package. It then runs the summary's DefaultExe inside updateRoot,
        /// or opens updateRoot in Explorer when none is given.
        /// </summary>
        private void packImageP_MouseClick(object sender, MouseEventArgs e)
        {
            if (packImageP.Cursor == Cursors.Hand)
            {
                if (CommonFunctions.getParamFromSummary(ProjectSummary, Args.DefaultExe, Nouns.Unknown) != Nouns.Unknown)
                {
                    Process.Start(System.IO.Path.Combine(updateRoot, CommonFunctions.getParamFromSummary(ProjectSummary, Args.DefaultExe, Nouns.Unknown)));
                }
                else
                {
                    Process.Start("explorer.exe", updateRoot);
                }
            }
        }

        /// <summary>
        /// Shared by Install, Repair, Update and offline installation. Only Repair resets
        /// curVersion to 0 first.
        /// </summary>
        private void installToolStripMenuItem_Click(object sender, EventArgs e)
        {

            if (sender == repairToolStripMenuItem)
            {
                curVersion = 0;
            }

            Installer subForm = new Installer();
            subForm.app = this;
            subForm.StartPosition = FormStartPosition.CenterParent;
            try
            {
                // Parent or its parent may be null when the control is not hosted in a form. The
                // resulting exception is ignored, and PackageExplorerForm is then left unassigned.
                subForm.PackageExplorerForm = Parent.Parent;
            }
            catch (Exception f)
            {
            }
            subForm.ShowDialog(this);
            // The refresh is skipped when the control has no parent, as in the Setup and offline
            // paths.
            if (Parent!=null)refreshAll();
        }

        private void uninstallToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The default button is No, so pressing Enter cancels the deletion.
            if (MessageBox.Show("You are about to uninstall " + this.Title + " completely from your computer. Any user file created in the installation directory will also be DELETED in this process. \r\n\r\n Do you want to continue?", "Uninstalling " + this.Title, MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
            {
                if (externalProcessMode == "externalprocessmode")
                    new Thread(() => { new Uninstaller().Run(this.AppID, this.updateRoot, InstalledByAdmin); }).Start();
                else
                {
                    Process p = new Process();
                    // Double quotes are stripped from AppID so it cannot close its quoted argument
                    // early. A null AppID becomes an empty string.
                    p.StartInfo = new ProcessStartInfo(System.Windows.Forms.Application.ExecutablePath, "mode uninstall appid \"" + (AppID ?? "").Replace("\"", "") + "\" adminmode " + (InstalledByAdmin == true ? "true" : "false") + " isntallationroot \"" + updateRoot +"\"");

                    // The "runas" verb asks for elevation for admin installs, and it works only
                    // because UseShellExecute is true.
                    if (InstalledByAdmin)
                        p.StartInfo.Verb = "runas";
                    p.StartInfo.UseShellExecute = true;
                    p.Start();
                    // Blocks the UI until the uninstall process exits, so the refresh reads the
                    // registry after it has changed. The in-process thread branch neither waits
                    // nor refreshes.
                    p.WaitForExit();
                    if (Parent != null)refreshAll();
                }
            }


        }

        private void redistributeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            curVersion = 0;


            Installer subForm = new Installer();
            subForm.app = this;
            subForm.StartPosition = FormStartPosition.CenterParent;
            subForm.PackageExplorerForm = Parent.Parent;
            // Set after Installer is created and before it is shown, so the dialog runs in
            // package-making mode.
            InstallationType = Nouns.InstallationType_MakePackage;
            subForm.ShowDialog(this);
            if (Parent != null)refreshAll();
        }

        /// <summary>
        /// Looks for an all-users installation under HKLM first, then a per-user one under HKCU,
        /// and records which was found in InstalledByAdmin. It then picks the button text, attached
        /// menu and image cursor.
        /// </summary>
        public void UpdateInstallButtonText()
        {
            RegistryKey localInstalledApps = Registry.LocalMachine;

            localInstalledApps = localInstalledApps.OpenSubKey(@"Software\Classes\RENROTOR UpdateServer\" + AppID, RegistryKeyPermissionCheck.ReadSubTree); //Try to find an installation for all users
            if (localInstalledApps == null)
            {
                localInstalledApps = Registry.CurrentUser;
                localInstalledApps = localInstalledApps.OpenSubKey(@"Software\RENROTOR UpdateServer\" + AppID); //Try to find an installation by this user 
                InstalledByAdmin = false;
            }
            else
                InstalledByAdmin = true;
            if (localInstalledApps == null)
            {
                //Not installed. inform the uesr about installing
                installB.Text = "Install";
                installB.ContextMenuStrip = installCMS;
                packImageP.Cursor = Cursors.Default;
                InstallationType = Nouns.InstallationType_Install;

            }
            else
            {
                InstallationType = Nouns.InstallationType_Update;
                //a version is already installed, inform the user about updating 
                try
                {
                    // updateRoot is assigned before the version is parsed, so it keeps the
                    // installed path even when the catch below treats the installation as broken.
                    string curUpdateRoot = localInstalledApps.GetValue("Path").ToString();
                    updateRoot = curUpdateRoot;
                    // A missing Summary.txt throws, and a missing version yields "--", which
                    // int.Parse rejects. Both reach the outer catch and offer a fresh install.
                    string curVersionStr = CommonFunctions.getParamFromSummary(System.IO.File.ReadAllText(Path.Combine(curUpdateRoot, "PackageUpdates\\Summary.txt")), Args.CurrentVersion, "--");
                    curVersion = int.Parse(curVersionStr);
                    try
                    {
                        // With latestVersion 5 and curVersion 3 the menu reads "Update from v3 to
                        // v5". With latestVersion -1 the package always shows Modify.
                        if (latestVersion > curVersion)
                        {
                            installB.Text = "Update or modify";
                            updateToolStripMenuItem.Text = "Update from v" + curVersion + " to v" + latestVersion;
                            updateToolStripMenuItem.Enabled = true;
                        }
                        else
                        {
                            updateToolStripMenuItem.Enabled = false;
                            installB.Text = "Modify";
                            packImageP.Cursor = Cursors.Hand;
                        }
                        installB.ContextMenuStrip = uninstallCMS;
                    }
                    catch (Exception e)
                    {

                    }
                }
                catch
                {
                    //looks like hte previous installation is broken 
                    InstallationType = Nouns.InstallationType_Install;

                    installB.ContextMenuStrip = installCMS;
                    installB.Text = "Install";
                    packImageP.Cursor = Cursors.Default;
                }
            }
            // Closes whichever key was opened. When neither hive had the key, the variable is null
            // and nothing is closed.
            localInstalledApps?.Close();
        }

        private void installB_Click(object sender, EventArgs e)
        {
            // Shows whichever menu UpdateInstallButtonText attached, just below the button's
            // bottom edge.
            installB.ContextMenuStrip.Show(this, new Point(installB.Left, installB.Top + installB.Height));
        }

        private void refreshAll()
        {
            try
            {
                // The exception is ignored, so the refresh still starts when this property cannot
                // be set from the calling thread.
                Enabled = false;
            }
            catch (InvalidOperationException e)
            {
            }


            new Thread(() =>
            {

                // Changes the protocol setting for the whole process before any remote summary or
                // icon is fetched.
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12 | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls;
                string summary = "";
                try
                {
                    summary = CommonFunctions.getProjectSummary(projectRoot);
                }
                catch
                {
                    // The summary stays empty, so applyDetails returns early and leaves every
                    // field as it was.
                    installB.Enabled = false;
                }
                this.ProjectSummary = summary;

                // For a remote root, Invoke throws until the control has a window handle, so the
                // loop retries every 30 ms. The icon is fetched again on each try.
                while (true)
                {
                    Image img = CommonFunctions.getIcon(projectRoot);
                    var applyDetails = new Action(() =>
                    {
                        // The details are read from the captured summary. latestVersion prefers
                        // CurrentVersion and falls back to Version.
                        if (ProjectSummary == "") return;
                        Icon = img;
                        AppID = CommonFunctions.getParamFromSummary(summary, Args.AppID, "--");
                        Title = CommonFunctions.getParamFromSummary(summary, Args.ApplicationTitle, "--");
                        Company = CommonFunctions.getParamFromSummary(summary, Args.Company, "--");
                        About = CommonFunctions.getParamFromSummary(summary, Args.About, "--");
                        this.whatsNew = CommonFunctions.getParamFromSummary(summary, Args.WhatsNew, "--");
                        // No version, or one that is not a number, leaves it unknown (-1).
                        latestVersion = int.TryParse(CommonFunctions.getParamFromSummary(summary, Args.CurrentVersion, CommonFunctions.getParamFromSummary(summary, Args.Version, "--")), out int version) ? version : -1;
                        //Finish setting Project Details
                        LastUpdated = CommonFunctions.getParamFromSummary(summary, Args.LastUpdated, "--");

                        try
                        {
                            // Writes the icon as Icon.png in the startup folder. Any failure to
                            // save is ignored.
                            img.Save(Path.Combine(System.Windows.Forms.Application.StartupPath, "Icon.png"));
                        }
                        catch (Exception e)
                        {

                        }
                        // Assigning installCMS first means a failed registry check still leaves
                        // the button with the install menu.
                        try
                        {
                            //Set application installer details
                            installB.ContextMenuStrip = installCMS;
                            UpdateInstallButtonText();

                            packImageP.BackgroundImage = img;
                            statusPB.Visible = false;
                            titleL.Text = Title;
                            publisherL.Text = Company;
                            // An unknown version is shown as -1.
                            versionL.Text = latestVersion.ToString();
                            lastUpdatedL.Text = LastUpdated;
                            aboutL.Text = About;

                            whatsNewB.Text = whatsNew;

                            // An InvalidOperationException from these control updates is
                            // swallowed, so OnDetailsUpdated still fires.
                            this.Enabled = true;
                        }
                        catch (InvalidOperationException e)
                        {
                        }
                        //Trigger the OnDetailsUpdated action
                        OnDetailsUpdated?.Invoke(this, new EventArgs());
                    });
                    if (Path.IsPathRooted(projectRoot))//If the path is local, we don't wait for a window, but still update a shown one on its own thread
                    {
                        // Without a window (Setup.exe and Uninstall.exe refresh twice at once) the refreshes take turns.
                        if (InvokeRequired) Invoke(applyDetails); else lock (AllReady) applyDetails.Invoke();
                        AllReady.Set();
                        return;
                    }
                    try
                    {
                        Invoke(applyDetails);
                    }
                    catch
                    {
                        Thread.Sleep(30);
                        continue;
                    }
                    AllReady.Set();
                    break;
                }

            }).Start();
        }
    }
}
