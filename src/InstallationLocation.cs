using System;
using System.IO;
using System.Windows.Forms;

namespace UpdateServer
{
    /// <summary>
    /// The folder to install into, or to write the offline installer into.
    /// </summary>
    public class InstallationLocation : WizardStep
    {
        public InstallationLocation()
        {
            InitializeComponent();
            ChangeGoToNext(false);
        }

        private void InstallationLocation_ParentChanged(object sender, EventArgs e)
        {
            if (this.Parent == null)
                return;
            string size;
            InputArgs.TryGetValue(Args.InstallationSize, out size);
            sizeL.Text = "Space required: " + (size ?? "--") + " MB";
            if (folderTB.Text != "")
                return;
            // The usual place for the access chosen; Mono gives "" for ProgramFiles.
            string programs = "";
            string access;
            InputArgs.TryGetValue(Args.UserAccess, out access);
            if (access == Nouns.UserAccess_Multiple)
                programs = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);
            else if (access == Nouns.UserAccess_Single)
                programs = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            if (programs != "")
                folderTB.Text = Path.Combine(programs, InputArgs[Args.Company], InputArgs[Args.ApplicationTitle]);
        }

        private void folderTB_TextChanged(object sender, EventArgs e)
        {
            InputArgs[Args.InstallationRoot] = folderTB.Text.Trim();
            ChangeGoToNext(folderTB.Text.Trim() != "");
        }

        private void browseB_Click(object sender, EventArgs e)
        {
            using (FolderBrowserDialog dialog = new FolderBrowserDialog())
            {
                dialog.SelectedPath = folderTB.Text;
                if (dialog.ShowDialog() == DialogResult.OK)
                    folderTB.Text = dialog.SelectedPath;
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
            this.label5 = new System.Windows.Forms.Label();
            this.folderTB = new System.Windows.Forms.TextBox();
            this.browseB = new System.Windows.Forms.Button();
            this.sizeL = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.Location = new System.Drawing.Point(7, 3);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(125, 16);
            this.label5.TabIndex = 21;
            this.label5.Text = "Destination folder:";
            // 
            // folderTB
            // 
            this.folderTB.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.folderTB.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.folderTB.Location = new System.Drawing.Point(40, 45);
            this.folderTB.Name = "folderTB";
            this.folderTB.Size = new System.Drawing.Size(340, 22);
            this.folderTB.TabIndex = 22;
            this.folderTB.TextChanged += new System.EventHandler(this.folderTB_TextChanged);
            // 
            // browseB
            // 
            this.browseB.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.browseB.Location = new System.Drawing.Point(390, 44);
            this.browseB.Name = "browseB";
            this.browseB.Size = new System.Drawing.Size(90, 24);
            this.browseB.TabIndex = 23;
            this.browseB.Text = "Browse...";
            this.browseB.UseVisualStyleBackColor = true;
            this.browseB.Click += new System.EventHandler(this.browseB_Click);
            // 
            // sizeL
            // 
            this.sizeL.AutoSize = true;
            this.sizeL.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.sizeL.Location = new System.Drawing.Point(40, 85);
            this.sizeL.Name = "sizeL";
            this.sizeL.Size = new System.Drawing.Size(120, 16);
            this.sizeL.TabIndex = 24;
            this.sizeL.Text = "Space required: --";
            // 
            // InstallationLocation
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.sizeL);
            this.Controls.Add(this.browseB);
            this.Controls.Add(this.folderTB);
            this.Controls.Add(this.label5);
            this.Name = "InstallationLocation";
            this.Size = new System.Drawing.Size(502, 178);
            this.ParentChanged += new System.EventHandler(this.InstallationLocation_ParentChanged);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox folderTB;
        private System.Windows.Forms.Button browseB;
        private System.Windows.Forms.Label sizeL;
    }
}
