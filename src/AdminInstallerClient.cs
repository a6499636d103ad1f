/*
 * Shows what an update will bring, then runs the install through a separate server and reports its
 * progress. About_to_install is a wizard step that loads per-version summaries on a background
 * thread and lists them newest first. It records their total size in InputArgs and enables Next
 * only when a newer version exists. AdminInstallerClient talks to a server on loopback TCP port
 * 5095 using short text commands, starting the server if it doesn't answer. It sends every
 * InputArgs entry with "begin", then polls status and progress from a 100 ms timer, and merges a
 * finished install's reply back into InputArgs before forcing the wizard on. ProgressAnalyzer
 * turns those percentages into a smoothed time-left text.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Ionic.Zip;
using System.IO;
using System.Diagnostics;
using System.Threading;
using Microsoft.Win32;
using System.Net;
using System.Net.Sockets;

namespace UpdateServer
{
    /// <summary>
    /// Estimates time left from successive 0–100 progress values: update takes each new value, and
    /// ToString returns the latest text, which is empty until an update sees a changed value.
    /// </summary>
    public class ProgressAnalyzer
    {
        DateTime lastTime;
        DateTime startTime;
        /// <summary>
        /// Previous progress value, used to get the size of each step; starts at 0.
        /// </summary>
        int last = 0;
        String analysis = "";
        /// <summary>
        /// Smoothed minutes left; NaN means no estimate yet, so the first valid one is taken as is.
        /// </summary>
        Double lastAnalysis = Double.NaN;
        public ProgressAnalyzer()
        {
            reset();
        }

        /// <summary>
        /// Restarts both clocks only; last and lastAnalysis keep their values.
        /// </summary>
        public void reset()
        {
            lastTime = DateTime.Now;
            startTime = DateTime.Now;
        }

        /// <summary>
        /// Example: the value goes 20 to 30 ten seconds after the last change and 60 s after start,
        /// so ips = 1, left = 70, totalLeft1 = 70 s, totalLeft2 = 60 / 30 * 70 = 140 s, and the
        /// average is 105 s = 1.75 minutes.
        /// </summary>
        public void update(int progress)
        {
            int pc = progress - last;
            last = progress;
            // Returning before lastTime moves lets the next rate span the whole time since the
            // last real change.
            if (pc == 0)
                return;
            TimeSpan ts = DateTime.Now - lastTime;
            lastTime = DateTime.Now;
            int left = 100 - progress;
            // totalLeft1 projects the latest step's rate; totalLeft2 projects the average rate
            // since startTime; both are in seconds.
            double ips = pc / ts.TotalSeconds;
            double totalLeft1 = left / ips;
            double totalLeft2 = (DateTime.Now - startTime).TotalSeconds / progress * left;
            double minutesLeft = ((totalLeft1 + totalLeft2) / 2 / 60);
            // Shows "--" for a rate above 50 % per second (such as a near-zero interval), a
            // non-finite result, progress at 100 or more, or progress 0, which would divide by
            // zero in totalLeft2.
            if (!(ips > 50) && !(Double.IsNaN(minutesLeft) || Double.IsInfinity(minutesLeft)) && left >= 1 && progress != 0)
            {
                if (Double.IsNaN(lastAnalysis))
                    lastAnalysis = minutesLeft;
                else
                    lastAnalysis = minutesLeft * 0.05 + lastAnalysis * 0.95;
                // Whole minutes come from the smoothed value, but seconds come from this update's
                // raw value, cut down to a multiple of 15: 1.75 gives "1 minutes and 45 seconds".
                analysis = "Approximately " + (int)lastAnalysis + " minutes and " + (int)(minutesLeft % 1 * 60) / 15 * 15 + " seconds remaining";
            }
            else
            {
                analysis = "--";
            }
        }

        public override string ToString()
        {
            return analysis;
        }
    }
    public class About_to_install : WizardStep
    {
        public About_to_install()
        {
            InitializeComponent();
            // Next starts enabled; the ParentChanged handler turns it off while summaries load.
            ChangeGoToNext(true);
        }

        public override bool CanGoBack
        {
            get
            {
                return false;
            }
        }

        void About_to_install_ParentChanged(object sender, EventArgs e)
        {
            // "--" is the designer's initial text, and clearing it below makes the rest run only
            // on the first ParentChanged.
            if (whatsNewB.Text != "--")
                return;
            whatsNewB.Text = "";
            if (this.Parent == null)
                return;
            ChangeGoToNext(false);
            // The thread below calls Invoke, which runs on the thread that made this control's
            // window: make it now, on this thread (Mono would otherwise run it on the caller).
            CreateControl();

            // Summary lookups run off the UI thread; each change to the text box goes through
            // Invoke.
            new Thread(() =>
            {
                String projectSummary = CommonFunctions.getProjectSummary(InputArgs[Args.ProjectRoot]);
                int curVersion = Convert.ToInt32(InputArgs[Args.CurrentVersion]);
                int max = Convert.ToInt32(InputArgs[Args.LatestVersion]);
                List<String> vSummaries = new List<string>();
                double instSize = 0;
                // Counts down so the newest version is listed first: current 3 and latest 5 visit
                // 5 then 4; each summary is also stored under Args.vSummary[v].
                for (int v = max; v >= curVersion + 1; v--)
                {
                    String uSummary = CommonFunctions.getUpdateSummary(InputArgs[Args.ProjectRoot], v);
                    InputArgs.Add(Args.vSummary[v], uSummary);
                    vSummaries.Add(uSummary);
                    // Size is read as text before "MB": "12.5 MB" adds 12.5, and a missing value
                    // falls back to "0 MB", which adds 0.
                    String size = CommonFunctions.getParamFromSummary(uSummary, Args.UpdateSize, "0 MB");
                    size = size.Substring(0,size.IndexOf("MB"));
                    instSize += Convert.ToDouble(size);
                    // Invoke waits until the UI thread has run the lambda, so the shared loop
                    // variable v still holds this pass's version.
                    Invoke(new Action(() =>
                    {
                        whatsNewB.Text += "Version " + v + "\r\n";
                        whatsNewB.Text += "Published on: " + CommonFunctions.getParamFromSummary(uSummary, Args.PublishedOn, "--") + "\r\n";
                        whatsNewB.Text += "\r\nRelease Notes:\r\n" + CommonFunctions.getParamFromSummary(uSummary, Args.WhatsNew, "--") + "\r\n";
                        whatsNewB.Text += "\r\n------------------------------------\r\n\r\n";
                    }));
                }
                // No newer version: a positive current version is reported as already installed,
                // while 0 is reported as missing installation data; Next stays off either way.
                if (curVersion >= max)
                {
                    Invoke(new Action(() =>
                    {
                        if (curVersion > 0)
                            whatsNewB.Text = "It seems like the latest version of this package is already installed";
                        else
                            whatsNewB.Text = "Error: No installation data was found for this installation";
                        ChangeGoToNext(false);
                    }));
                }
                else
                {
                    // Total download size of all listed versions, in MB, as a decimal string.
                    InputArgs.Add(Args.InstallationSize, instSize.ToString());
                    ChangeGoToNext(true);
                }
            }).Start();
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.whatsNewB = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // whatsNewB
            // 
            this.whatsNewB.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.whatsNewB.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.whatsNewB.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.whatsNewB.Location = new System.Drawing.Point(137, 3);
            this.whatsNewB.Multiline = true;
            this.whatsNewB.Name = "whatsNewB";
            this.whatsNewB.ReadOnly = true;
            this.whatsNewB.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.whatsNewB.Size = new System.Drawing.Size(362, 172);
            this.whatsNewB.TabIndex = 22;
            this.whatsNewB.Text = "--";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.Location = new System.Drawing.Point(7, 3);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(124, 16);
            this.label5.TabIndex = 21;
            this.label5.Text = "About the package:";
            // 
            // About_to_install
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.whatsNewB);
            this.Controls.Add(this.label5);
            this.Name = "About_to_install";
            this.Size = new System.Drawing.Size(502, 178);
            this.ParentChanged += new System.EventHandler(this.About_to_install_ParentChanged);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        /// <summary>
        /// Its initial "--" text is the marker checked by About_to_install_ParentChanged.
        /// </summary>
        private System.Windows.Forms.TextBox whatsNewB;
        private System.Windows.Forms.Label label5;
        #endregion
    }
    public class AdminInstallerClient : WizardStep
    {
        /// <summary>
        /// Created afresh each time the step is attached, so estimates start from a new clock.
        /// </summary>
        ProgressAnalyzer ProgressAnalyzer;
        public AdminInstallerClient()
        {
            InitializeComponent();
        }

        private void label5_Click(object sender, EventArgs e)
        {

        }

        public override bool CanAbort()
        {
            return false;
        }
        /// <summary>
        /// Tells the server to finish by sending "end", although CanAbort reports false.
        /// </summary>
        public override void Abort()
        {
            ProcessCom("end");
        }

        public override bool CanGoBack
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Sends one command and returns the reply, or "" when no connection could be made after
        /// all retries; each call opens and closes its own socket.
        /// </summary>
        private String ProcessCom(String com, Boolean startServerIfNotResponding = false,int retries = 10)
        {
            Socket socket = null;
            try
            {
                IPEndPoint remoteEP = new IPEndPoint(IPAddress.Loopback, 5095);
                socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                socket.Connect(remoteEP);
            }
            catch (Exception ex)
            {
                // The failed connection is closed; if requested, the server is then started once,
                // and the retries below wait for it.
                socket?.Close();
                if (startServerIfNotResponding)
                {
                    try
                    {
                        // "thread" mode runs the server inside this process; otherwise this
                        // executable is launched again with "mode server".
                        if (InputArgs["externalprocessmode"] == "thread")
                        {
                            new Thread(() => { new UpdateServer_TCP().Run(); }).Start();
                        }
                        else
                        {
                            Process process = new Process();
                            process.StartInfo = new ProcessStartInfo(Application.ExecutablePath, "mode server");
                            // For multi-user access the server process is started through the
                            // "runas" verb, which asks Windows for elevation.
                            if (InputArgs[Args.UserAccess] == Nouns.UserAccess_Multiple)
                                process.StartInfo.Verb = "runas";
                            process.StartInfo.UseShellExecute = true;
                            process.Start();
                        }
                    }
                    catch { }
                }
                // Waits 500 ms per attempt: the default 10 retries allow 11 attempts, about 5.5 s,
                // before giving up with "".
                Thread.Sleep(500);
                if (retries > 0)
                    return ProcessCom(com, false, retries - 1); // the server started above is given the retries to come up
                return "";
            }

            NetworkStream stream = new NetworkStream(socket);
            Byte[] sendBytes = System.Text.Encoding.UTF8.GetBytes(com);
            socket.Send(sendBytes);
            // A read that times out after 1 s throws, which the catch below turns into the end of
            // the reply.
            stream.ReadTimeout = 1000;
            List<Byte> bytes = new List<byte>();
            while (true)
            {
                try
                {
                    int read = stream.ReadByte();
                    if (read >= 0)
                    {
                        bytes.Add((byte)read);
                        // A ';' ends the reply and stays in the returned text; a closed stream
                        // ends it too.
                        if (read == ';')
                            break;
                    }
                    else
                        break;
                }
                catch
                {
                    break;
                }
            }
            String returndata = System.Text.Encoding.UTF8.GetString(bytes.ToArray());

            socket.Close();
            return returndata;
        }

        /// <summary>
        /// Starts the install once the step is shown: starts the server if needed, sends the
        /// arguments, then starts polling.
        /// </summary>
        private void AdminInstallerClient_ParentChanged(object sender, EventArgs e)
        {
            if (this.Parent == null)
                return;
            this.ProgressAnalyzer = new ProgressAnalyzer();
            ChangeGoToNext(false);
            new Thread(() =>
            {
                Invoke(new Action(() =>
                {
                    statusL.Text = "Starting the installation server";
                }));
                // Any reply other than "Ready", including "" from an unreachable server, aborts
                // with a message and re-enables Next.
                if (ProcessCom("status", true) != "Ready")
                    Invoke(new Action(() =>
                    {
                        MessageBox.Show("There was a problem processing this installation package which could not be solved. The process must abort now.");
                        statusL.Text = "Installtion failed";
                        ChangeGoToNext(true);
                    }));
                else
                {
                    // Builds "begin " followed by key, Nouns.Equal, value, Nouns.Comma for each
                    // InputArgs entry.
                    String com = "begin ";
                    foreach (String key in InputArgs.Keys)
                    {
                        com += key + Nouns.Equal + InputArgs[key] + Nouns.Comma;
                    }
                    ProcessCom(com);
                    Invoke(new Action(() =>
                    {
                        // Created inside Invoke so the timer belongs to the UI thread and Tick
                        // runs there.
                        System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
                        timer.Interval = 100;
                        timer.Tick += new EventHandler(Timer_Tick);
                        timer.Enabled = true;
                    }));
                }
            }).Start();
        }

        /// <summary>
        /// Set while a poll is in progress so ticks that arrive before it finishes are skipped.
        /// </summary>
        Boolean inTimer = false;
        private void Timer_Tick(object sender, EventArgs e)
        {
            if (inTimer)
                return;
            inTimer = true;
            // The network calls run on a worker thread; UI changes go through Invoke.
            new Thread(() =>
            {
                String status = ProcessCom("status");
                // A reply starting with "end" or "failed" finishes polling, resets both bars and
                // records the outcome.
                if (status.StartsWith("end") || status.StartsWith("failed"))
                {
                    ChangeGoToNext(true);
                    Invoke(new Action(() =>
                    {
                        ((System.Windows.Forms.Timer)sender).Enabled = false;
                        overallProgPB.Value = 0;
                        overallProgPB.Style = ProgressBarStyle.Blocks;
                        stepProgPB.Value = 0;
                        stepProgPB.Style = ProgressBarStyle.Blocks;
                        if (status.StartsWith("end"))
                        {
                            statusL.Text = "Installation finished successfully";
                            progL.Text = "100";
                        }
                        else
                        {
                            statusL.Text = "Installation could not finish properly. Try re-installing the application";
                            progL.Text = "0";
                        }
                        if (status.StartsWith("end"))
                        {
                            Dictionary<String, String> received = new Dictionary<string, string>();
                            // Text after the first space is split on Nouns.Comma into key/value
                            // pairs, and each pair overwrites the matching InputArgs entry.
                            String[] coms = status.Split(new[] { ' ' }, 2)[1].Split(new []{Nouns.Comma},StringSplitOptions.RemoveEmptyEntries);
                            foreach(String com in coms)
                            {
                                String[] keyValue = com.Split(new []{Nouns.Equal},StringSplitOptions.None);
                                // A repeated key makes Dictionary.Add throw, and a pair without
                                // Nouns.Equal makes the index [1] throw.
                                received.Add(keyValue[0], keyValue[1]);
                            }
                            foreach(String key in received.Keys)
                            {
                                InputArgs[key] = received[key];
                            }
                        }

                        // The server is told to finish before the outcome text is stored and the
                        // wizard moves on.
                        ProcessCom("end");
                        InputArgs[Args.InstallationResult] = statusL.Text;
                        ForceNextStep();
                    }));
                }
                else
                {
                    // "Ready" while polling means the server is idle rather than installing, so
                    // this is treated as a failure.
                    if (status == "Ready")
                    {
                        ProcessCom("end");
                        Invoke(new Action(() =>
                        {
                            ((System.Windows.Forms.Timer)sender).Enabled = false;
                            MessageBox.Show("There was a problem processing this installation which cannot be solved. The process must abort now.");
                            statusL.Text = "Installtion failed";
                            ChangeGoToNext(true);
                        }));
                        return;
                    }
                    // Three separate requests, each on its own connection.
                    String overAllProg = ProcessCom("overall prog");
                    String stepProg = ProcessCom("step prog");
                    String timeRemaining = ProcessCom("time remaining");
                    // Any exception from Invoke itself is swallowed, which leaves inTimer set, so
                    // later ticks do nothing.
                    try
                    {
                        Invoke(new Action(() =>
                        {
                            // statusL is empty only if the previous poll stored an empty status
                            // reply, so a lost server is reported one tick after it stops
                            // answering.
                            if (statusL.Text == "")
                            {
                                ((System.Windows.Forms.Timer)sender).Enabled = false;
                                MessageBox.Show("There was a problem processing this installation which cannot be solved. The process must abort now.");
                                statusL.Text = "Installtion failed";
                                ChangeGoToNext(true);
                                return;
                            }
                            try
                            {
                                // A reply that isn't a number, or a value outside the bar's 0–100
                                // range, throws and switches the bar to marquee.
                                overallProgPB.Value = Convert.ToInt16(overAllProg);
                                overallProgPB.Style = ProgressBarStyle.Blocks;
                            }
                            catch
                            {
                                overallProgPB.Style = ProgressBarStyle.Marquee;
                            }
                            try
                            {
                                stepProgPB.Value = Convert.ToInt16(stepProg);
                                stepProgPB.Style = ProgressBarStyle.Blocks;
                            }
                            catch
                            {
                                stepProgPB.Style = ProgressBarStyle.Marquee;
                            }
                            timeRemainingL.Text = timeRemaining;
                            try
                            {
                                progL.Text = Convert.ToInt16(overAllProg).ToString();
                            }
                            catch
                            {
                                progL.Text = "0";
                            }
                            // Parse failures are ignored, so the analyzer keeps its last estimate.
                            try
                            { this.ProgressAnalyzer.update(Convert.ToInt16(overAllProg)); }
                            catch { }
                            // This overwrites the server's time-remaining text with the local
                            // estimate.
                            timeRemainingL.Text = this.ProgressAnalyzer.ToString();
                            statusL.Text = status;
                            // Cleared only on this path; after a failure or finish inTimer stays
                            // set.
                            inTimer = false;
                        }));
                    }
                    catch { }
                }
            }).Start();
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.label7 = new System.Windows.Forms.Label();
            this.stepProgPB = new System.Windows.Forms.ProgressBar();
            this.overallProgPB = new System.Windows.Forms.ProgressBar();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.statusL = new System.Windows.Forms.Label();
            this.progL = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.timeRemainingL = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label7
            // 
            this.label7.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label7.Location = new System.Drawing.Point(40, 35);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(60, 20);
            this.label7.TabIndex = 16;
            this.label7.Text = "Status:";
            // 
            // stepProgPB
            // 
            this.stepProgPB.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.stepProgPB.Location = new System.Drawing.Point(44, 115);
            this.stepProgPB.Name = "stepProgPB";
            this.stepProgPB.Size = new System.Drawing.Size(328, 10);
            this.stepProgPB.TabIndex = 17;
            // 
            // overallProgPB
            // 
            this.overallProgPB.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.overallProgPB.Location = new System.Drawing.Point(44, 157);
            this.overallProgPB.Name = "overallProgPB";
            this.overallProgPB.Size = new System.Drawing.Size(328, 10);
            this.overallProgPB.TabIndex = 17;
            // 
            // label1
            // 
            this.label1.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(40, 90);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(97, 20);
            this.label1.TabIndex = 16;
            this.label1.Text = "Current step";
            // 
            // label2
            // 
            this.label2.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(40, 132);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(57, 20);
            this.label2.TabIndex = 16;
            this.label2.Text = "Overall";
            // 
            // statusL
            // 
            this.statusL.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.statusL.AutoSize = true;
            this.statusL.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.statusL.Location = new System.Drawing.Point(40, 55);
            this.statusL.Name = "statusL";
            this.statusL.Size = new System.Drawing.Size(19, 20);
            this.statusL.TabIndex = 16;
            this.statusL.Text = "--";
            // 
            // progL
            // 
            this.progL.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.progL.Font = new System.Drawing.Font("Microsoft Sans Serif", 24F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.progL.Location = new System.Drawing.Point(372, 138);
            this.progL.Name = "progL";
            this.progL.Size = new System.Drawing.Size(72, 34);
            this.progL.TabIndex = 16;
            this.progL.Text = "0";
            this.progL.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label5
            // 
            this.label5.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.Location = new System.Drawing.Point(437, 154);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(18, 15);
            this.label5.TabIndex = 16;
            this.label5.Text = "%";
            this.label5.Click += new System.EventHandler(this.label5_Click);
            // 
            // timeRemainingL
            // 
            this.timeRemainingL.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.timeRemainingL.AutoSize = true;
            this.timeRemainingL.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.timeRemainingL.Location = new System.Drawing.Point(40, 209);
            this.timeRemainingL.Name = "timeRemainingL";
            this.timeRemainingL.Size = new System.Drawing.Size(19, 20);
            this.timeRemainingL.TabIndex = 16;
            this.timeRemainingL.Text = "--";
            // 
            // AdminInstallerClient
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label5);
            this.Controls.Add(this.overallProgPB);
            this.Controls.Add(this.stepProgPB);
            this.Controls.Add(this.progL);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.statusL);
            this.Controls.Add(this.timeRemainingL);
            this.Controls.Add(this.label7);
            this.Name = "AdminInstallerClient";
            this.Size = new System.Drawing.Size(468, 248);
            this.ParentChanged += new System.EventHandler(this.AdminInstallerClient_ParentChanged);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.ProgressBar stepProgPB;
        private System.Windows.Forms.ProgressBar overallProgPB;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        /// <summary>
        /// Besides showing status, its text is read by Timer_Tick as a sign of an empty status
        /// reply.
        /// </summary>
        private System.Windows.Forms.Label statusL;
        private System.Windows.Forms.Label progL;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label timeRemainingL;
        #endregion
    }
}
