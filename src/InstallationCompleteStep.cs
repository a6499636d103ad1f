using System;
using System.IO;
using System.Windows.Forms;

namespace UpdateServer
{
    /// <summary>
    /// The last step: shows the result, then carries out the commands the install server deferred
    /// to it (desktop shortcuts and execute commands).
    /// </summary>
    public class InstallationCompleteStep : WizardStep
    {
        bool done = false;

        public InstallationCompleteStep()
        {
            InitializeComponent();
        }

        public override bool CanGoBack
        {
            get
            {
                return false;
            }
        }

        private void InstallationCompleteStep_ParentChanged(object sender, EventArgs e)
        {
            if (this.Parent == null || done)
                return;
            done = true;
            string result;
            InputArgs.TryGetValue(Args.InstallationResult, out result);
            resultL.Text = result ?? "--";

            // Absent when the install failed.
            string coms;
            if (!InputArgs.TryGetValue(Args.ExecutionComs, out coms))
                return;
            string installRoot = InputArgs[Args.InstallationRoot];
            foreach (var line in coms.Split(new[] { Nouns.LineBreak, "\r", "\n" }, StringSplitOptions.RemoveEmptyEntries))
            {
                var command = UpdateCommand.Parse(line, installRoot);
                if (command is MakeDesktopShortcutCommand)
                {
                    // The uninstaller removes the shortcuts listed here.
                    string link = ((MakeDesktopShortcutCommand)command).ExecuteUpdate(installRoot);
                    File.AppendAllText(Path.Combine(installRoot, @"PackageUpdates\Shortcuts.txt"), link + "\r\n");
                }
                else if (command != null)
                    command.ExecuteUpdate(installRoot, installRoot);
            }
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

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.label7 = new System.Windows.Forms.Label();
            this.resultL = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label7.Location = new System.Drawing.Point(40, 35);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(60, 20);
            this.label7.TabIndex = 16;
            this.label7.Text = "Result:";
            // 
            // resultL
            // 
            this.resultL.AutoSize = true;
            this.resultL.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.resultL.Location = new System.Drawing.Point(40, 65);
            this.resultL.Name = "resultL";
            this.resultL.Size = new System.Drawing.Size(19, 20);
            this.resultL.TabIndex = 17;
            this.resultL.Text = "--";
            // 
            // InstallationCompleteStep
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.resultL);
            this.Controls.Add(this.label7);
            this.Name = "InstallationCompleteStep";
            this.Size = new System.Drawing.Size(468, 248);
            this.ParentChanged += new System.EventHandler(this.InstallationCompleteStep_ParentChanged);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label resultL;
    }
}
