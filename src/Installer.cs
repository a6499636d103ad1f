/*
 * Shows one package's details and walks the user through a sequence of install pages in a
 * borderless window. When the form loads, it copies the package data from `app` into the
 * `InputArgs` dictionary, which every page shares. It then picks the page order from the
 * installation type. One page at a time is hosted in `wizardContainerP`. Next and Back move
 * through `wizardSteps` by index and keep references to the current, next and previous pages.
 * Pages report readiness, or force an advance, through events that are marshalled onto the UI
 * thread. Closing is refused unless it goes through `CloseWizard`.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace UpdateServer
{
    /// <summary>
    /// Borderless wizard form that shows the package's details and steps through the install pages.
    /// Only CloseWizard can close it.
    /// </summary>
    public class Installer : Form
    {
        /// <summary>
        /// The same dictionary instance is handed to every step in `Installer_Load`, so a value one
        /// step writes is visible to the steps after it.
        /// </summary>
        Dictionary<string, string> InputArgs = new Dictionary<string, string>();
        /// <summary>
        /// Holds the pages in display order; navigation finds neighbours by index in this list, so
        /// reordering it reorders the wizard.
        /// </summary>
        List<WizardStep> wizardSteps = new List<WizardStep>();
        About_to_install aboutToInstallStep;
        InstallationType installationTypeStep;
        InstallationLocation installationLocationStep;
        AdminInstallerClient adminInstallerStep;
        InstallationCompleteStep installationCompleteStep;
        /// <summary>
        /// `previousStep` is null on the first page and `nextStep` is null on the last page; both
        /// are recomputed from `wizardSteps` after every move.
        /// </summary>
        WizardStep currentStep;
        WizardStep nextStep;
        WizardStep previousStep = null;
        /// <summary>
        /// True only between a press and a release on the form's own surface; while it is true,
        /// `MouseMove` drags the form, which has no title bar.
        /// </summary>
        bool mouseDown;
        private Point lastLocation;
        public Control PackageExplorerForm;
        /// <summary>
        /// Only CloseWizard sets this, so FormClosing cancels every other close request, including
        /// Alt+F4.
        /// </summary>
        bool canExit = false;

        /// <summary>
        /// Supplies every value read in `Installer_Load`, so it must be filled in before the form
        /// is shown.
        /// </summary>
        public AppIcon app = new AppIcon();
        /// <summary>
        /// Skips the first `LocationChanged`, so the form's initial placement does not move
        /// `PackageExplorerForm`.
        /// </summary>
        public bool first = true;

        private IContainer components = null;
        private Button exitB;
        private Label label1;
        private Label titleL;
        private Panel packImageP;
        private Label lastUpdatedL;
        private Label label3;
        private Label publisherL;
        private Label versionL;
        private Label label2;
        private Label label4;
        private Label label6;
        private Panel wizardContainerP;
        private Button nextB;
        private Button previousB;
        private TextBox aboutL;

        public Installer()
        {
            InitializeComponent();
        }

        private void Installer_MouseDown(object sender, MouseEventArgs e)
        {
            mouseDown = true;
            // `e.Location` is relative to the form, so this records where inside the form the grab
            // happened.
            lastLocation = e.Location;
        }

        private void Installer_MouseMove(object sender, MouseEventArgs e)
        {
            if (mouseDown)
            {
                // Keeps the grab point under the cursor. For example, grabbed at (10,5) with the
                // form at (100,100), a move to (15,5) gives 100−10+15 = 105, so the new location
                // is (105,100).
                this.Location = new Point(
                    (this.Location.X - lastLocation.X) + e.X, (this.Location.Y - lastLocation.Y) + e.Y);
                this.Update();
            }
        }

        private void Installer_MouseUp(object sender, MouseEventArgs e)
        {
            mouseDown = false;
        }

        private void CloseWizard()
        {
            // Must be set before `Close`, because `Close` raises `FormClosing` and that handler
            // reads the flag.
            canExit = true;
            Close();
        }

        private void Installer_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!canExit)
                e.Cancel = true;
        }

        private void Installer_Load(object sender, EventArgs e)
        {
            this.InputArgs[Args.ProjectRoot] = app.projectRoot;
            this.InputArgs[Args.ApplicationTitle] = app.Title;
            this.InputArgs[Args.AppID] = app.AppID;
            this.InputArgs[Args.About] = app.About;
            this.InputArgs[Args.Company] = app.Company;
            this.InputArgs[Args.LastUpdated] = app.LastUpdated;
            this.InputArgs[Args.ProjectSummary] = app.ProjectSummary;
            this.InputArgs[Args.InstallationType] = app.InstallationType;
            this.InputArgs[Args.WhatsNew] = app.whatsNew;
            this.InputArgs["externalprocessmode"] = app.externalProcessMode;
            // For an update, user access follows whether the existing install was made by an
            // administrator, and the existing root is reused. For any other type, access stays
            // `Unknown` and no root is set here.
            if (app.InstallationType == Nouns.InstallationType_Update)
            {
                this.InputArgs[Args.UserAccess] = app.InstalledByAdmin ? Nouns.UserAccess_Multiple : Nouns.UserAccess_Single;
                this.InputArgs[Args.InstallationRoot] = app.updateRoot;
            }
            else
                this.InputArgs[Args.UserAccess] = Nouns.Unknown;
            this.InputArgs[Args.CurrentVersion] = app.curVersion.ToString();
            this.InputArgs[Args.LatestVersion] = app.latestVersion.ToString();

            packImageP.BackgroundImage = app.Icon;

            titleL.Text = app.Title;
            versionL.Text = app.latestVersion.ToString();
            publisherL.Text = app.Company;
            lastUpdatedL.Text = app.LastUpdated;
            aboutL.Text = app.About;

            installationTypeStep = new InstallationType();
            installationLocationStep = new InstallationLocation();
            aboutToInstallStep = new About_to_install();
            adminInstallerStep = new AdminInstallerClient();
            installationCompleteStep = new InstallationCompleteStep();

            aboutToInstallStep.InputArgs = this.InputArgs;

            // Starts disabled; a step turns it on by raising `OnCanGoToNextChanged` with
            // `CanForward` true.
            this.nextB.Enabled = false;

            installationTypeStep.ResultChanged += delegate (object s2, EventArgs e2)
            {
            };

            // Page order by type: update gives about, admin installer, complete; make-package
            // gives about, location, admin installer, complete; any other type gives about, type,
            // location, admin installer, complete. There are always at least three pages, so
            // `wizardSteps[1]` below exists.
            wizardSteps.Add(aboutToInstallStep);
            if (InputArgs[Args.InstallationType] == Nouns.InstallationType_Update)
            {
                wizardSteps.Add(adminInstallerStep);
            }
            else if (InputArgs[Args.InstallationType] == Nouns.InstallationType_MakePackage)
            {
                wizardSteps.Add(installationLocationStep);
                wizardSteps.Add(adminInstallerStep);
            }
            else
            {
                wizardSteps.Add(installationTypeStep);
                wizardSteps.Add(installationLocationStep);
                wizardSteps.Add(adminInstallerStep);
            }

            wizardSteps.Add(installationCompleteStep);

            foreach (WizardStep step in wizardSteps)
            {
                step.InputArgs = this.InputArgs;
                // `Invoke` runs the button change on the form's thread, so a step may raise this
                // from a worker thread. Each handler reads the `CanForward` of its own step.
                step.OnCanGoToNextChanged += (object s2, EventArgs e2) => {
                    this.Invoke(new Action(() => {
                        nextB.Enabled = step.CanForward;
                    }));
                };

                // Lets a step advance the wizard itself through the same path as the Next button,
                // including the Finish branch on the last page.
                step.OnNextStepForced += (object s2, EventArgs e2) => {
                    this.Invoke(new Action(() =>
                    {
                        nextB_Click(this, new EventArgs());
                    }));
                };

                step.Dock = DockStyle.Fill;
            }

            // Only the current step is hosted in the panel. Navigation swaps the others in. It is
            // added once the handlers above are in place, as it starts its work when added.
            wizardContainerP.Controls.Add(wizardSteps[0]);

            currentStep = wizardSteps[0];
            nextStep = wizardSteps[1];
        }

        private void exitB_Click(object sender, EventArgs e)
        {
            // If the page allows aborting, the form closes at once. Otherwise the user must
            // confirm (No is the default), and the step's `Abort` runs before closing.
            if (!currentStep.CanAbort())
            {
                if (MessageBox.Show("The setup will terminate immediately ignoring any changes already made to the system. Do you wish to continue?",
                "Confirmation", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == System.Windows.Forms.DialogResult.Yes)
                {
                    currentStep.Abort();
                    CloseWizard();
                }
            }
            else
                CloseWizard();
            
        }

        private void Installer_LocationChanged(object sender, EventArgs e)
        {
            // Keeps `PackageExplorerForm` at the same position as this form while it is dragged.
            if (PackageExplorerForm != null && !first)
            {
                PackageExplorerForm.Location = this.Location;
            }
            first = false;
        }

        private void nextB_Click(object sender, EventArgs e)
        {
            // The button text marks the last page: once it reads "Finish", a click aborts the
            // final step and closes the wizard.
            if (nextB.Text == "Finish")
            {
                currentStep.Abort();
                CloseWizard();
            }
            else
            {
                // The old page is only removed from the panel, not disposed, so Back can show it
                // again.
                wizardContainerP.Controls.Clear();

                wizardContainerP.Controls.Add(nextStep);

                previousB.Enabled = nextStep.CanGoBack;
                nextB.Enabled = nextStep.CanForward;

                previousStep = currentStep;
                currentStep = nextStep;
                nextStep = null;

                // With five pages, moving to index 4 gives 4 < 4 as false, so `nextStep` stays
                // null and the button becomes Finish.
                if (wizardSteps.IndexOf(currentStep) < wizardSteps.Count - 1)
                {
                    nextStep = wizardSteps[wizardSteps.IndexOf(currentStep) + 1];
                }
                else
                {
                    nextB.Text = "Finish";
                }
            }
        }

        private void previousB_Click(object sender, EventArgs e)
        {
            // Going back always leaves the last page, so the Finish label is reset.
            nextB.Text = "Next";
            wizardContainerP.Controls.Clear();

            wizardContainerP.Controls.Add(previousStep);

            previousB.Enabled = previousStep.CanGoBack;
            nextB.Enabled = previousStep.CanForward;

            nextStep = currentStep;
            currentStep = previousStep;
            previousStep = null;

            // On the first page, Back is disabled whatever that page's `CanGoBack` says.
            if (wizardSteps.IndexOf(currentStep) > 0)
            {
                previousStep = wizardSteps[wizardSteps.IndexOf(currentStep) - 1];
            }
            else
            {
                previousB.Enabled = false;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the fixed 742×459 layout without a border, so dragging and closing are done in
        /// code. It also wires the load, closing, location and mouse handlers.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(Installer));
            this.exitB = new Button();
            this.label1 = new Label();
            this.titleL = new Label();
            this.packImageP = new Panel();
            this.lastUpdatedL = new Label();
            this.label3 = new Label();
            this.publisherL = new Label();
            this.versionL = new Label();
            this.label2 = new Label();
            this.label4 = new Label();
            this.label6 = new Label();
            this.wizardContainerP = new Panel();
            this.nextB = new Button();
            this.previousB = new Button();
            this.aboutL = new TextBox();
            this.SuspendLayout();
            // 
            // exitB
            // 
            this.exitB.Location = new Point(655, 424);
            this.exitB.Name = "exitB";
            this.exitB.Size = new Size(75, 23);
            this.exitB.TabIndex = 9;
            this.exitB.Text = "Exit";
            this.exitB.UseVisualStyleBackColor = true;
            this.exitB.Click += new EventHandler(this.exitB_Click);
            // 
            // label1
            // 
            this.label1.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.label1.AutoSize = true;
            this.label1.Font = new Font("Microsoft Sans Serif", 20.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new Point(646, 9);
            this.label1.Name = "label1";
            this.label1.Size = new Size(84, 31);
            this.label1.TabIndex = 10;
            this.label1.Text = "install";
            // 
            // titleL
            // 
            this.titleL.AutoSize = true;
            this.titleL.Font = new Font("Microsoft Sans Serif", 15.75F);
            this.titleL.Location = new Point(171, 15);
            this.titleL.Name = "titleL";
            this.titleL.Size = new Size(26, 25);
            this.titleL.TabIndex = 22;
            this.titleL.Text = "--";
            // 
            // packImageP
            // 
            this.packImageP.BackgroundImageLayout = ImageLayout.Zoom;
            this.packImageP.Location = new Point(12, 9);
            this.packImageP.Name = "packImageP";
            this.packImageP.Size = new Size(150, 150);
            this.packImageP.TabIndex = 21;
            // 
            // lastUpdatedL
            // 
            this.lastUpdatedL.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.lastUpdatedL.AutoSize = true;
            this.lastUpdatedL.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lastUpdatedL.Location = new Point(311, 119);
            this.lastUpdatedL.Name = "lastUpdatedL";
            this.lastUpdatedL.Size = new Size(16, 16);
            this.lastUpdatedL.TabIndex = 11;
            this.lastUpdatedL.Text = "--";
            // 
            // label3
            // 
            this.label3.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.label3.AutoSize = true;
            this.label3.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new Point(213, 119);
            this.label3.Name = "label3";
            this.label3.Size = new Size(92, 16);
            this.label3.TabIndex = 12;
            this.label3.Text = "Last Updated:";
            // 
            // publisherL
            // 
            this.publisherL.AutoSize = true;
            this.publisherL.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.publisherL.Location = new Point(311, 89);
            this.publisherL.Name = "publisherL";
            this.publisherL.Size = new Size(16, 16);
            this.publisherL.TabIndex = 14;
            this.publisherL.Text = "--";
            // 
            // versionL
            // 
            this.versionL.AutoSize = true;
            this.versionL.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.versionL.Location = new Point(311, 59);
            this.versionL.Name = "versionL";
            this.versionL.Size = new Size(16, 16);
            this.versionL.TabIndex = 15;
            this.versionL.Text = "--";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new Point(194, 147);
            this.label2.Name = "label2";
            this.label2.Size = new Size(111, 16);
            this.label2.TabIndex = 17;
            this.label2.Text = "About the project:";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new Point(238, 89);
            this.label4.Name = "label4";
            this.label4.Size = new Size(67, 16);
            this.label4.TabIndex = 18;
            this.label4.Text = "Publisher:";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.label6.Location = new Point(245, 59);
            this.label6.Name = "label6";
            this.label6.Size = new Size(60, 16);
            this.label6.TabIndex = 19;
            this.label6.Text = "Version: ";
            // 
            // wizardContainerP
            // 
            this.wizardContainerP.BackColor = Color.Gainsboro;
            this.wizardContainerP.Location = new Point(12, 186);
            this.wizardContainerP.Name = "wizardContainerP";
            this.wizardContainerP.Size = new Size(718, 232);
            this.wizardContainerP.TabIndex = 23;
            // 
            // nextB
            // 
            this.nextB.Location = new Point(364, 424);
            this.nextB.Name = "nextB";
            this.nextB.Size = new Size(110, 23);
            this.nextB.TabIndex = 9;
            this.nextB.Text = "Next";
            this.nextB.UseVisualStyleBackColor = true;
            this.nextB.Click += new EventHandler(this.nextB_Click);
            // 
            // previousB
            // 
            this.previousB.Enabled = false;
            this.previousB.Location = new Point(248, 424);
            this.previousB.Name = "previousB";
            this.previousB.Size = new Size(110, 23);
            this.previousB.TabIndex = 9;
            this.previousB.Text = "Back";
            this.previousB.UseVisualStyleBackColor = true;
            this.previousB.Click += new EventHandler(this.previousB_Click);
            // 
            // aboutL
            // 
            this.aboutL.BorderStyle = BorderStyle.None;
            this.aboutL.Font = new Font("Microsoft Sans Serif", 9.75F);
            this.aboutL.Location = new Point(311, 143);
            this.aboutL.Multiline = true;
            this.aboutL.Name = "aboutL";
            this.aboutL.ReadOnly = true;
            this.aboutL.ScrollBars = ScrollBars.Both;
            this.aboutL.Size = new Size(419, 37);
            this.aboutL.TabIndex = 24;
            // 
            // Installer
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(742, 459);
            this.Controls.Add(this.aboutL);
            this.Controls.Add(this.wizardContainerP);
            this.Controls.Add(this.titleL);
            this.Controls.Add(this.packImageP);
            this.Controls.Add(this.previousB);
            this.Controls.Add(this.nextB);
            this.Controls.Add(this.lastUpdatedL);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.publisherL);
            this.Controls.Add(this.versionL);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.exitB);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.Name = "Installer";
            this.Text = "Installer";
            this.FormClosing += new FormClosingEventHandler(this.Installer_FormClosing);
            this.Load += new EventHandler(this.Installer_Load);
            this.LocationChanged += new EventHandler(this.Installer_LocationChanged);
            this.MouseDown += new MouseEventHandler(this.Installer_MouseDown);
            this.MouseMove += new MouseEventHandler(this.Installer_MouseMove);
            this.MouseUp += new MouseEventHandler(this.Installer_MouseUp);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
