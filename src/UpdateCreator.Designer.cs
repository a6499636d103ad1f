using System.Windows.Forms;

namespace UpdateServer
{
    partial class UpdateCreator
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.titleL = new System.Windows.Forms.Label();
            this.titleTB = new System.Windows.Forms.TextBox();
            this.companyL = new System.Windows.Forms.Label();
            this.companyTB = new System.Windows.Forms.TextBox();
            this.aboutL = new System.Windows.Forms.Label();
            this.aboutTB = new System.Windows.Forms.TextBox();
            this.appIdL = new System.Windows.Forms.Label();
            this.appIdTB = new System.Windows.Forms.TextBox();
            this.defaultExeL = new System.Windows.Forms.Label();
            this.defaultExeTB = new System.Windows.Forms.TextBox();
            this.versionL = new System.Windows.Forms.Label();
            this.changesL = new System.Windows.Forms.Label();
            this.changesLB = new System.Windows.Forms.ListBox();
            this.statusL = new System.Windows.Forms.Label();
            this.refreshB = new System.Windows.Forms.Button();
            this.publishB = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // titleL
            // 
            this.titleL.AutoSize = true;
            this.titleL.Location = new System.Drawing.Point(12, 15);
            this.titleL.Name = "titleL";
            this.titleL.Size = new System.Drawing.Size(90, 13);
            this.titleL.TabIndex = 0;
            this.titleL.Text = "Application Title:";
            // 
            // titleTB
            // 
            this.titleTB.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.titleTB.Location = new System.Drawing.Point(120, 12);
            this.titleTB.Name = "titleTB";
            this.titleTB.Size = new System.Drawing.Size(428, 20);
            this.titleTB.TabIndex = 1;
            // 
            // companyL
            // 
            this.companyL.AutoSize = true;
            this.companyL.Location = new System.Drawing.Point(12, 41);
            this.companyL.Name = "companyL";
            this.companyL.Size = new System.Drawing.Size(90, 13);
            this.companyL.TabIndex = 2;
            this.companyL.Text = "Company:";
            // 
            // companyTB
            // 
            this.companyTB.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.companyTB.Location = new System.Drawing.Point(120, 38);
            this.companyTB.Name = "companyTB";
            this.companyTB.Size = new System.Drawing.Size(428, 20);
            this.companyTB.TabIndex = 3;
            // 
            // aboutL
            // 
            this.aboutL.AutoSize = true;
            this.aboutL.Location = new System.Drawing.Point(12, 67);
            this.aboutL.Name = "aboutL";
            this.aboutL.Size = new System.Drawing.Size(90, 13);
            this.aboutL.TabIndex = 4;
            this.aboutL.Text = "About:";
            // 
            // aboutTB
            // 
            this.aboutTB.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.aboutTB.Location = new System.Drawing.Point(120, 64);
            this.aboutTB.Multiline = true;
            this.aboutTB.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.aboutTB.Name = "aboutTB";
            this.aboutTB.Size = new System.Drawing.Size(428, 46);
            this.aboutTB.TabIndex = 5;
            // 
            // appIdL
            // 
            this.appIdL.AutoSize = true;
            this.appIdL.Location = new System.Drawing.Point(12, 119);
            this.appIdL.Name = "appIdL";
            this.appIdL.Size = new System.Drawing.Size(90, 13);
            this.appIdL.TabIndex = 6;
            this.appIdL.Text = "App ID:";
            // 
            // appIdTB
            // 
            this.appIdTB.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.appIdTB.Location = new System.Drawing.Point(120, 116);
            this.appIdTB.Name = "appIdTB";
            this.appIdTB.Size = new System.Drawing.Size(428, 20);
            this.appIdTB.TabIndex = 7;
            // 
            // defaultExeL
            // 
            this.defaultExeL.AutoSize = true;
            this.defaultExeL.Location = new System.Drawing.Point(12, 145);
            this.defaultExeL.Name = "defaultExeL";
            this.defaultExeL.Size = new System.Drawing.Size(90, 13);
            this.defaultExeL.TabIndex = 8;
            this.defaultExeL.Text = "Default Exe:";
            // 
            // defaultExeTB
            // 
            this.defaultExeTB.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.defaultExeTB.Location = new System.Drawing.Point(120, 142);
            this.defaultExeTB.Name = "defaultExeTB";
            this.defaultExeTB.Size = new System.Drawing.Size(428, 20);
            this.defaultExeTB.TabIndex = 9;
            // 
            // versionL
            // 
            this.versionL.AutoSize = true;
            this.versionL.Location = new System.Drawing.Point(12, 172);
            this.versionL.Name = "versionL";
            this.versionL.Size = new System.Drawing.Size(90, 13);
            this.versionL.TabIndex = 10;
            this.versionL.Text = "Current version: 0";
            // 
            // changesL
            // 
            this.changesL.AutoSize = true;
            this.changesL.Location = new System.Drawing.Point(12, 195);
            this.changesL.Name = "changesL";
            this.changesL.Size = new System.Drawing.Size(150, 13);
            this.changesL.TabIndex = 11;
            this.changesL.Text = "Changes in the next version:";
            // 
            // changesLB
            // 
            this.changesLB.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.changesLB.HorizontalScrollbar = true;
            this.changesLB.IntegralHeight = false;
            this.changesLB.Location = new System.Drawing.Point(12, 213);
            this.changesLB.Name = "changesLB";
            this.changesLB.Size = new System.Drawing.Size(536, 196);
            this.changesLB.TabIndex = 12;
            // 
            // statusL
            // 
            this.statusL.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.statusL.AutoEllipsis = true;
            this.statusL.Location = new System.Drawing.Point(12, 416);
            this.statusL.Name = "statusL";
            this.statusL.Size = new System.Drawing.Size(536, 20);
            this.statusL.TabIndex = 13;
            // 
            // refreshB
            // 
            this.refreshB.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.refreshB.Location = new System.Drawing.Point(392, 442);
            this.refreshB.Name = "refreshB";
            this.refreshB.Size = new System.Drawing.Size(75, 23);
            this.refreshB.TabIndex = 14;
            this.refreshB.Text = "Refresh";
            this.refreshB.UseVisualStyleBackColor = true;
            this.refreshB.Click += new System.EventHandler(this.refreshB_Click);
            // 
            // publishB
            // 
            this.publishB.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.publishB.Location = new System.Drawing.Point(473, 442);
            this.publishB.Name = "publishB";
            this.publishB.Size = new System.Drawing.Size(75, 23);
            this.publishB.TabIndex = 15;
            this.publishB.Text = "Publish";
            this.publishB.UseVisualStyleBackColor = true;
            this.publishB.Click += new System.EventHandler(this.publishB_Click);
            // 
            // UpdateCreator
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(560, 477);
            this.Controls.Add(this.publishB);
            this.Controls.Add(this.refreshB);
            this.Controls.Add(this.statusL);
            this.Controls.Add(this.changesLB);
            this.Controls.Add(this.changesL);
            this.Controls.Add(this.versionL);
            this.Controls.Add(this.defaultExeTB);
            this.Controls.Add(this.defaultExeL);
            this.Controls.Add(this.appIdTB);
            this.Controls.Add(this.appIdL);
            this.Controls.Add(this.aboutTB);
            this.Controls.Add(this.aboutL);
            this.Controls.Add(this.companyTB);
            this.Controls.Add(this.companyL);
            this.Controls.Add(this.titleTB);
            this.Controls.Add(this.titleL);
            this.MinimumSize = new System.Drawing.Size(420, 400);
            this.Name = "UpdateCreator";
            this.Text = "Update Creator";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        Label titleL;
        TextBox titleTB;
        Label companyL;
        TextBox companyTB;
        Label aboutL;
        TextBox aboutTB;
        Label appIdL;
        TextBox appIdTB;
        Label defaultExeL;
        TextBox defaultExeTB;
        Label versionL;
        Label changesL;
        ListBox changesLB;
        Label statusL;
        Button refreshB;
        Button publishB;
    }
}
