/*
 * Borderless window that lists downloadable apps and lets the user search them. On load it starts
 * two worker threads. SelfUpdate fetches a summary and then either replaces the running executable
 * with a newer build or reveals the search box. The other thread downloads the app list and builds
 * one AppIcon per line on the UI thread. New icons go to appControlsInQue, which the timer drains
 * one per tick into the panel, and to Apps, which searchTB_TextChanged filters. Closing the form
 * is always cancelled, so the process ends through Environment.Exit calls.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Windows.Forms;

namespace UpdateServer
{
    public partial class  AppsExplorer : Form
    {
        public AppsExplorer()
        {
            InitializeComponent();
        }
        /// <summary>
        /// The search key is applied whenever any icon reports updated details, and the process
        /// mode is passed to every AppIcon.
        /// </summary>
        public AppsExplorer(string defaultSearchKey, string externalProcessMode)
        {
            InitializeComponent();
            defaultSearchString = defaultSearchKey;
            this.externalProcessMode = externalProcessMode;
        }
        /// <summary>
        /// Drag state for moving the borderless form: set on mouse down and cleared on mouse up.
        /// </summary>
        bool mouseDown;
        Point lastLocation;

        private void AppsExplorer_MouseDown(object sender, MouseEventArgs e)
        {
            mouseDown = true;
            lastLocation = e.Location;
        }

        private void AppsExplorer_MouseMove(object sender, MouseEventArgs e)
        {
            if (mouseDown)
            {
                // Keeps the grab point under the pointer: grabbed at (10,10) and moved to (15,12)
                // in client coordinates, the form shifts by (5,2).
                this.Location = new Point(
                    (this.Location.X - lastLocation.X) + e.X, (this.Location.Y - lastLocation.Y) + e.Y);

                // Repaints now rather than waiting for the message queue, so the window follows
                // the drag closely.
                this.Update();
            }
        }

        private void AppsExplorer_MouseUp(object sender, MouseEventArgs e)
        {
            mouseDown = false;
        }

        /// <summary>
        /// Compared with the server's latest version in SelfUpdate; a larger number there forces
        /// the update prompt.
        /// </summary>
        int CurrentExplorerVersion = 2;
        string defaultSearchString = "";
        string externalProcessMode = "";

        private void AppsExplorer_Load(object sender, EventArgs e)
        {
            // Runs alongside the list download below; each has its own thread, so which finishes
            // first is not fixed.
            SelfUpdate();
            new Thread(() =>
            {
                string uri = "https://updates.example/projects.txt";
                using (WebClient wc = new WebClient())
                {
                    ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls;
                    string projects = "";
                    try
                    {
                        projects = wc.DownloadString(uri);
                    }
                    catch (WebException ex)
                    {
                        // Failing to fetch the list ends the process with code 1 instead of
                        // showing an empty explorer.
                        MessageBox.Show("A network problem is preventing this application from starting. Make sure that you have a working internet connection and try again.");
                        Environment.Exit(1);
                    }
                    
                    // Each non-empty line is handed to one AppIcon; the blank entries that CRLF
                    // pairs produce are dropped by RemoveEmptyEntries.
                    foreach (var s in projects.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
                    {
                        // Made on the UI thread, which must own its windows (its menus too, under Mono).
                        AppIcon ai = (AppIcon)this.Invoke((Func<AppIcon>)(() => new AppIcon(s, externalProcessMode)));
                        this.Invoke((Action)(() => appControlsInQue.Add(ai))); // the timer takes from it on the UI thread
                        // Reapplies the default search every time any icon's details change, so
                        // icons filled in later are still filtered; with an empty key nothing
                        // happens.
                        ai.OnDetailsUpdated += (s2 , e2) =>
                        {
                            this.Invoke((Action)(() =>
                            {
                                if (defaultSearchString != "")
                                {
                                    searchTB.Text = defaultSearchString;
                                    searchTB_TextChanged(this, new EventArgs());
                                }
                            }));
                        };
                        this.Invoke((Action)(() => Apps.Add(ai))); // the search reads it on the UI thread
                    }
                }
            }).Start();
        }

        /// <summary>
        /// Every icon created so far, in list order; the search rebuilds the panel from it.
        /// </summary>
        List<AppIcon> Apps = new List<AppIcon>();

        /// <summary>
        /// Fetches a key=value summary and compares its latest version with CurrentExplorerVersion.
        /// If the server's is newer, the user must accept the update or the process exits;
        /// accepting downloads the new build and hands the file swap to a shell command. Otherwise
        /// it hides the progress UI and shows the search box on the UI thread.
        /// </summary>
        private void SelfUpdate()
        {
            statusL.Text = "Checking for updates...";
            new System.Threading.Thread(() =>
            {
                string summaryUri = "https://updates.example/PackageManager/Summary.txt";
                using (System.Net.WebClient wClient = new System.Net.WebClient())
                {
                    System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls;
                    string summary = "";
                    try
                    {
                        summary = wClient.DownloadString(summaryUri);
                    }
                    catch (WebException ex)
                    {
                        MessageBox.Show("A network problem is preventing this application from starting. Make sure that you have a working internet connection and try again.");
                        Environment.Exit(1);
                    }
                    if (summary == null)
                        return;

                    Dictionary<string, string> properties = new Dictionary<string, string>();
                    // Keys are lower-cased and trimmed, and values are kept as written. The split
                    // limit of 2 keeps any later '=' in the value, so 'Link=a=b' stores 'link' ->
                    // 'a=b'. A repeated key keeps its last value.
                    foreach (string s in summary.Split(new string[] { "\r", "\n" }, StringSplitOptions.RemoveEmptyEntries))
                            properties[s.Split(new char[] { '=' }, 2, StringSplitOptions.RemoveEmptyEntries)[0].ToLower().Trim()]
                            = s.Split(new char[] { '=' }, 2, StringSplitOptions.RemoveEmptyEntries)[1];

                    // For example, 'Latest Version=3' gives 3, which exceeds 2, so the update
                    // prompt appears; a value of 2 or less reveals the search box.
                    if (System.Convert.ToInt16(properties[Args.LatestVersion.ToLower()]) > CurrentExplorerVersion)
                    {
                        if (MessageBox.Show("There is an update available for the app explorer which must be applied before proceding. Do you want to update now?", "Update available", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                        {                                     
                            CommonFunctions.checkIfWeCanWrite(new Dictionary<string, string>());
                            this.Invoke((Action)(() =>
                            {
                                statusL.Text = "Downloading the update package...";
                                
                            }));

                            try
                            {
                                // Saved in the working directory under a fixed name that the shell
                                // command below renames.
                                wClient.DownloadFile(properties["link"], "tempUpdate.exe");
                            }
                            catch (WebException ex)
                            {
                                MessageBox.Show("A network problem is preventing this application from starting. Make sure that you have a working internet connection and try again.");
                                Environment.Exit(1);
                            }
                            MessageBox.Show("Please be patient while we restart the package explorer to the latest version for you. This might take a couple of seconds.");
                            // The command waits 5 seconds so this process can exit and release its
                            // executable. It then deletes the executable, renames the download to
                            // the same file name and launches it.
                            ProcessStartInfo psi = new ProcessStartInfo("cmd.exe", string.Format("/c {0} & {1} & {2} & {3} ",
                                "timeout /T 5 /NOBREAK >NUL",
                                "del \"" + Application.ExecutablePath +"\"",
                                "rename tempUpdate.exe \"" + Path.GetFileName(Application.ExecutablePath) + "\"",
                                "\"" + Application.ExecutablePath + "\""));

                            // Probes whether the working directory is writable; if not, the
                            // command runs with the runas verb to request elevation.
                            try
                            {
                                File.WriteAllText("dummy.txt", "");
                                File.Delete("dummy.txt");
                            }
                            catch
                            {
                                psi.Verb = "runas";
                            }
                            // The runas verb takes effect only with shell execution.
                            psi.UseShellExecute = true;
                            Process.Start(psi);
                            // Exits right after starting the command so the 5-second wait frees
                            // the executable before the delete.
                            Environment.Exit(1);
                        }
                        else
                        {
                            Environment.Exit(1);
                            return;
                        }
                    }
                    else
                    {
                        // Control changes go through Invoke because this code runs on the worker
                        // thread.
                        this.Invoke((Action)(() =>
                        {
                            statusPB.Visible = false;
                            statusL.Visible = false;
                            searchTB.Visible = true;
                            searchL.Visible = true;
                        }));
                    }
                }
            }).Start();
        }

        /// <summary>
        /// Icons waiting to be shown. The list thread fills it through Invoke and the timer drains
        /// it on the UI thread, so both touch it from the same thread without a lock.
        /// </summary>
        List<Control> appControlsInQue = new List<Control>();
        /// <summary>
        /// Adds at most one icon per tick, so a long list appears gradually while the form stays
        /// responsive. Each icon is sized to the panel width minus 33 pixels before it is added.
        /// </summary>
        private void iconAdderT_Tick(object sender, EventArgs e)
        {
            if (appControlsInQue.Count > 0)
            {
                appControlsInQue[0].Width = appContainerFLP.Width - 33;
                appContainerFLP.Controls.Add(appControlsInQue[0]);
                appControlsInQue.RemoveAt(0);
            }
        }

        /// <summary>
        /// Escapes the pattern and then turns wildcards into regex, anchored at both ends: 'a*b?'
        /// becomes '^a.*b.$'.
        /// </summary>
        private static string WildCardToRegular(string value)
        {
            return "^" + System.Text.RegularExpressions.Regex.Escape(value).Replace("\\?", ".").Replace("\\*", ".*") + "$";
        }
        private void searchTB_TextChanged(object sender, EventArgs e)
        {
            // Words in the box become one wildcard pattern: 'foo bar' gives '*foo*bar*', which
            // matches text holding 'foo' and later 'bar'. An empty box gives '**', which matches
            // every app.
            string s = ("*" + string.Join("*", searchTB.Text.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)) + "*").ToLower();
            appContainerFLP.Controls.Clear();
            foreach (var x in Apps)
            {
                // An exact AppID match, ignoring case, shows that single app and stops.
                if (searchTB.Text.ToUpper() == x.AppID.ToUpper())
                    if (!appContainerFLP.Controls.Contains(x))
                    {
                        appContainerFLP.Controls.Add(x);
                        return;
                    }
            }
            // Title matches are added first, then About and then Company matches. The Contains
            // checks keep an app from appearing twice, so an app sits where its first matching
            // field placed it.
            foreach (var x in Apps)
            {
                string c = x.Title.ToLower();
                if (System.Text.RegularExpressions.Regex.IsMatch(c, WildCardToRegular(s)))
                    if (!appContainerFLP.Controls.Contains(x))
                    {
                        appContainerFLP.Controls.Add(x);
                    }
            }
            foreach (var x in Apps)
            {
                string c = x.About.ToLower();
                if (System.Text.RegularExpressions.Regex.IsMatch(c, WildCardToRegular(s)))
                    if (!appContainerFLP.Controls.Contains(x))
                    {
                        appContainerFLP.Controls.Add(x);
                    }
            }
            foreach (var x in Apps)
            {
                string c = x.Company.ToLower();
                if (System.Text.RegularExpressions.Regex.IsMatch(c, WildCardToRegular(s)))
                    if (!appContainerFLP.Controls.Contains(x))
                    {
                        appContainerFLP.Controls.Add(x);
                    }
            }
        }

        /// <summary>
        /// Ends the process with code 1; this is needed because FormClosing cancels every close.
        /// </summary>
        private void exitB_Click(object sender, EventArgs e)
        {
            Environment.Exit(1);
        }

        private void AppsExplorer_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Close calls and the system close command therefore leave the form open.
            e.Cancel = true;
        }

        /// <summary>
        /// When the label moves, for example on a resize since it is anchored top-right, the form's
        /// parent is moved to the form's location; a form without a parent is left as is.
        /// </summary>
        private void label1_LocationChanged(object sender, EventArgs e)
        {
            if (this.Parent != null)
            {
                this.Parent.Location = this.Location;
            }
        }
    }
}
