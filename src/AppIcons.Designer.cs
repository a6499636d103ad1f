namespace UpdateServer
{
    partial class AppIcon
    {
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
            this.components = new System.ComponentModel.Container();
            this.label1 = new System.Windows.Forms.Label();
            this.whatsNewB = new System.Windows.Forms.TextBox();
            this.versionL = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.lastUpdatedL = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.packImageP = new System.Windows.Forms.Panel();
            this.label4 = new System.Windows.Forms.Label();
            this.publisherL = new System.Windows.Forms.Label();
            this.titleL = new System.Windows.Forms.Label();
            this.statusPB = new System.Windows.Forms.ProgressBar();
            this.label5 = new System.Windows.Forms.Label();
            this.aboutL = new System.Windows.Forms.TextBox();
            this.uninstallCMS = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.uninstallToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.repairToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.installCMS = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.installToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.makeOfflineInstallerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.redistributeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.updateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.installB = new System.Windows.Forms.Button();
            this.uninstallCMS.SuspendLayout();
            this.installCMS.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(162, 53);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(60, 16);
            this.label1.TabIndex = 1;
            this.label1.Text = "Version: ";
            // 
            // whatsNewB
            // 
            this.whatsNewB.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.whatsNewB.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.whatsNewB.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.whatsNewB.Location = new System.Drawing.Point(165, 138);
            this.whatsNewB.Multiline = true;
            this.whatsNewB.Name = "whatsNewB";
            this.whatsNewB.ReadOnly = true;
            this.whatsNewB.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.whatsNewB.Size = new System.Drawing.Size(542, 95);
            this.whatsNewB.TabIndex = 2;
            this.whatsNewB.Text = "--";
            // 
            // versionL
            // 
            this.versionL.AutoSize = true;
            this.versionL.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.versionL.Location = new System.Drawing.Point(235, 53);
            this.versionL.Name = "versionL";
            this.versionL.Size = new System.Drawing.Size(16, 16);
            this.versionL.TabIndex = 1;
            this.versionL.Text = "--";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(276, 53);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(92, 16);
            this.label3.TabIndex = 1;
            this.label3.Text = "Last Updated:";
            // 
            // lastUpdatedL
            // 
            this.lastUpdatedL.AutoSize = true;
            this.lastUpdatedL.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lastUpdatedL.Location = new System.Drawing.Point(374, 53);
            this.lastUpdatedL.Name = "lastUpdatedL";
            this.lastUpdatedL.Size = new System.Drawing.Size(16, 16);
            this.lastUpdatedL.TabIndex = 1;
            this.lastUpdatedL.Text = "--";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(162, 76);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(111, 16);
            this.label2.TabIndex = 1;
            this.label2.Text = "About the project:";
            // 
            // packImageP
            // 
            this.packImageP.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.packImageP.Location = new System.Drawing.Point(3, 38);
            this.packImageP.Name = "packImageP";
            this.packImageP.Size = new System.Drawing.Size(150, 150);
            this.packImageP.TabIndex = 3;
            this.packImageP.MouseClick += new System.Windows.Forms.MouseEventHandler(this.packImageP_MouseClick);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(162, 32);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(67, 16);
            this.label4.TabIndex = 1;
            this.label4.Text = "Publisher:";
            // 
            // publisherL
            // 
            this.publisherL.AutoSize = true;
            this.publisherL.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.publisherL.Location = new System.Drawing.Point(235, 32);
            this.publisherL.Name = "publisherL";
            this.publisherL.Size = new System.Drawing.Size(16, 16);
            this.publisherL.TabIndex = 1;
            this.publisherL.Text = "--";
            // 
            // titleL
            // 
            this.titleL.AutoSize = true;
            this.titleL.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F);
            this.titleL.Location = new System.Drawing.Point(10, 7);
            this.titleL.Name = "titleL";
            this.titleL.Size = new System.Drawing.Size(26, 25);
            this.titleL.TabIndex = 4;
            this.titleL.Text = "--";
            // 
            // statusPB
            // 
            this.statusPB.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.statusPB.Location = new System.Drawing.Point(0, 223);
            this.statusPB.Name = "statusPB";
            this.statusPB.Size = new System.Drawing.Size(711, 10);
            this.statusPB.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this.statusPB.TabIndex = 6;
            this.statusPB.Value = 100;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.Location = new System.Drawing.Point(162, 119);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(102, 16);
            this.label5.TabIndex = 1;
            this.label5.Text = "Release Notes:";
            // 
            // aboutL
            // 
            this.aboutL.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.aboutL.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.aboutL.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.aboutL.Location = new System.Drawing.Point(279, 78);
            this.aboutL.Multiline = true;
            this.aboutL.Name = "aboutL";
            this.aboutL.ReadOnly = true;
            this.aboutL.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.aboutL.Size = new System.Drawing.Size(428, 41);
            this.aboutL.TabIndex = 25;
            // 
            // uninstallCMS
            // 
            this.uninstallCMS.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.uninstallToolStripMenuItem,
            this.repairToolStripMenuItem,
            this.redistributeToolStripMenuItem,
            this.updateToolStripMenuItem});
            this.uninstallCMS.Name = "uninstallCMS";
            this.uninstallCMS.Size = new System.Drawing.Size(187, 114);
            // 
            // uninstallToolStripMenuItem
            // 
            this.uninstallToolStripMenuItem.Name = "uninstallToolStripMenuItem";
            this.uninstallToolStripMenuItem.Size = new System.Drawing.Size(186, 22);
            this.uninstallToolStripMenuItem.Text = "Uninstall";
            this.uninstallToolStripMenuItem.Click += new System.EventHandler(this.uninstallToolStripMenuItem_Click);
            // 
            // repairToolStripMenuItem
            // 
            this.repairToolStripMenuItem.Name = "repairToolStripMenuItem";
            this.repairToolStripMenuItem.Size = new System.Drawing.Size(186, 22);
            this.repairToolStripMenuItem.Text = "Repair";
            this.repairToolStripMenuItem.Click += new System.EventHandler(this.installToolStripMenuItem_Click);
            // 
            // installCMS
            // 
            this.installCMS.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.installToolStripMenuItem,
            this.makeOfflineInstallerToolStripMenuItem});
            this.installCMS.Name = "installCMS";
            this.installCMS.Size = new System.Drawing.Size(187, 48);
            // 
            // installToolStripMenuItem
            // 
            this.installToolStripMenuItem.Name = "installToolStripMenuItem";
            this.installToolStripMenuItem.Size = new System.Drawing.Size(186, 22);
            this.installToolStripMenuItem.Text = "Install";
            this.installToolStripMenuItem.Click += new System.EventHandler(this.installToolStripMenuItem_Click);
            // 
            // makeOfflineInstallerToolStripMenuItem
            // 
            this.makeOfflineInstallerToolStripMenuItem.Name = "makeOfflineInstallerToolStripMenuItem";
            this.makeOfflineInstallerToolStripMenuItem.Size = new System.Drawing.Size(186, 22);
            this.makeOfflineInstallerToolStripMenuItem.Text = "Make Offline Installer";
            this.makeOfflineInstallerToolStripMenuItem.Click += new System.EventHandler(this.redistributeToolStripMenuItem_Click);
            // 
            // redistributeToolStripMenuItem
            // 
            this.redistributeToolStripMenuItem.Name = "redistributeToolStripMenuItem";
            this.redistributeToolStripMenuItem.Size = new System.Drawing.Size(186, 22);
            this.redistributeToolStripMenuItem.Text = "Make Offline Installer";
            this.redistributeToolStripMenuItem.Click += new System.EventHandler(this.redistributeToolStripMenuItem_Click);
            // 
            // updateToolStripMenuItem
            // 
            this.updateToolStripMenuItem.Name = "updateToolStripMenuItem";
            this.updateToolStripMenuItem.Size = new System.Drawing.Size(186, 22);
            this.updateToolStripMenuItem.Text = "Update";
            this.updateToolStripMenuItem.Click += new System.EventHandler(this.installToolStripMenuItem_Click);
            // 
            // installB
            // 
            this.installB.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.installB.BackgroundImage = global::UpdateServer.Properties.Resources.ButtonDOwn2;
            this.installB.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.installB.FlatAppearance.BorderSize = 0;
            this.installB.Location = new System.Drawing.Point(539, 3);
            this.installB.Name = "installB";
            this.installB.Size = new System.Drawing.Size(168, 23);
            this.installB.TabIndex = 5;
            this.installB.Text = "Install ↓";
            this.installB.UseVisualStyleBackColor = true;
            this.installB.Click += new System.EventHandler(this.installB_Click);
            // 
            // AppIcon
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.aboutL);
            this.Controls.Add(this.statusPB);
            this.Controls.Add(this.installB);
            this.Controls.Add(this.titleL);
            this.Controls.Add(this.packImageP);
            this.Controls.Add(this.whatsNewB);
            this.Controls.Add(this.lastUpdatedL);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.publisherL);
            this.Controls.Add(this.versionL);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label1);
            this.Name = "AppIcon";
            this.Size = new System.Drawing.Size(710, 236);
            this.uninstallCMS.ResumeLayout(false);
            this.installCMS.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
