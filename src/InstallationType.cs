using System;
using System.Windows.Forms;

namespace UpdateServer
{
    /// <summary>
    /// Chooses between installing for all users and for this user only.
    /// </summary>
    public class InstallationType : WizardStep
    {
        public InstallationType()
        {
            InitializeComponent();
            ChangeGoToNext(false);
        }

        private void accessRB_CheckedChanged(object sender, EventArgs e)
        {
            if (!((RadioButton)sender).Checked)
                return;
            InputArgs[Args.UserAccess] = sender == allUsersRB ? Nouns.UserAccess_Multiple : Nouns.UserAccess_Single;
            ChangeGoToNext(true);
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
            this.allUsersRB = new System.Windows.Forms.RadioButton();
            this.thisUserRB = new System.Windows.Forms.RadioButton();
            this.SuspendLayout();
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.Location = new System.Drawing.Point(7, 3);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(190, 16);
            this.label5.TabIndex = 21;
            this.label5.Text = "Who should use this package?";
            // 
            // allUsersRB
            // 
            this.allUsersRB.AutoSize = true;
            this.allUsersRB.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.allUsersRB.Location = new System.Drawing.Point(40, 45);
            this.allUsersRB.Name = "allUsersRB";
            this.allUsersRB.Size = new System.Drawing.Size(330, 20);
            this.allUsersRB.TabIndex = 22;
            this.allUsersRB.Text = "Install for all users (requires administrator rights)";
            this.allUsersRB.CheckedChanged += new System.EventHandler(this.accessRB_CheckedChanged);
            // 
            // thisUserRB
            // 
            this.thisUserRB.AutoSize = true;
            this.thisUserRB.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.thisUserRB.Location = new System.Drawing.Point(40, 80);
            this.thisUserRB.Name = "thisUserRB";
            this.thisUserRB.Size = new System.Drawing.Size(160, 20);
            this.thisUserRB.TabIndex = 23;
            this.thisUserRB.Text = "Install only for me";
            this.thisUserRB.CheckedChanged += new System.EventHandler(this.accessRB_CheckedChanged);
            // 
            // InstallationType
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.thisUserRB);
            this.Controls.Add(this.allUsersRB);
            this.Controls.Add(this.label5);
            this.Name = "InstallationType";
            this.Size = new System.Drawing.Size(502, 178);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.RadioButton allUsersRB;
        private System.Windows.Forms.RadioButton thisUserRB;
    }
}
