/*
 * Shows two editable newline-separated lists, one under the "noDelete" setting and one under
 * "noDownload", and keeps them in the application's user settings. Each list has Save, Copy and
 * Reset buttons. Each click greys out its button, changes its label and starts that button's own
 * timer, whose Tick handler restores the button after 3000 ms. Text is read from settings on Load,
 * written back only by Save, and Reset only refills the text box with a built-in default.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Configuration;

namespace TelbeRia
{
    public class filePermissions : Form
    {
        private Label label1;
        private GroupBox groupBox1;
        private FlowLayoutPanel flowLayoutPanel1;
        private RichTextBox richTextBoxNoDelete;
        private Button btnCopyNoDelete;
        private Button btnResetNoDelete;
        private Button btnSaveNoDelete;
        private GroupBox groupBox2;
        private Button btnSaveNoDownload;
        private Button btnCopyNoDownload;
        private Button btnResetNoDownload;
        private RichTextBox richTextBoxNoDownload;
        private FlowLayoutPanel flowLayoutPanel2;
        private Label label2;

        /// <summary>
        /// One timer per button, so each button's feedback runs and expires on its own; the click
        /// handlers set the interval and attach the Tick handler each time.
        /// </summary>
        private Timer timerBtnNoDeleteSave = new Timer();
        private Timer timerBtnNoDeleteCopy = new Timer();
        private Timer timerBtnNoDeleteReset = new Timer();
        private Timer timerBtnNoDownloadSave = new Timer();
        private Timer timerBtnNoDownloadCopy = new Timer();
        private Timer timerBtnNoDownloadReset = new Timer();

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Only builds the controls; the text boxes are filled later by the Load event, which
        /// InitializeComponent wires to filePermissions_Load.
        /// </summary>
        public filePermissions()
        {
            InitializeComponent();
        }

        private void filePermissions_Load(object sender, EventArgs e)
        {
            // Load user settings for forms
            loadUserSettings();
        }

        /// <summary>
        /// Stops the timer first so it fires once per click, then restores the enabled state, label
        /// and the same light green InitializeComponent gives this button.
        /// </summary>
        private void timerBtnSaveNoDelete_manage(object sender, EventArgs e)
        {
            timerBtnNoDeleteSave.Stop();
            btnSaveNoDelete.Enabled = true;
            btnSaveNoDelete.Text = "Save";
            btnSaveNoDelete.BackColor = System.Drawing.Color.FromArgb(192, 255, 192);
        }

        /// <summary>
        /// Same pattern as the Save handler, restoring the orange back colour the designer code
        /// sets for Copy buttons.
        /// </summary>
        private void timerBtnCopyNoDelete_manage(object sender, EventArgs e)
        {
            timerBtnNoDeleteCopy.Stop();
            btnCopyNoDelete.Enabled = true;
            btnCopyNoDelete.Text = "Copy";
            btnCopyNoDelete.BackColor = System.Drawing.Color.FromArgb(255, 192, 128);
        }

        /// <summary>
        /// Restores the Reset button to its designer colour; the other three Tick handlers below
        /// repeat this for the noDownload group.
        /// </summary>
        private void timerBtnResetNoDelete_manage(object sender, EventArgs e)
        {
            timerBtnNoDeleteReset.Stop();
            btnResetNoDelete.Enabled = true;
            btnResetNoDelete.Text = "Reset";
            btnResetNoDelete.BackColor = System.Drawing.Color.FromArgb(255, 192, 192);
        }

        private void timerBtnSaveNoDownload_manage(object sender, EventArgs e)
        {
            timerBtnNoDownloadSave.Stop();
            btnSaveNoDownload.Enabled = true;
            btnSaveNoDownload.Text = "Save";
            btnSaveNoDownload.BackColor = System.Drawing.Color.FromArgb(192, 255, 192);
        }

        private void timerBtnCopyNoDownload_manage(object sender, EventArgs e)
        {
            timerBtnNoDownloadCopy.Stop();
            btnCopyNoDownload.Enabled = true;
            btnCopyNoDownload.Text = "Copy";
            btnCopyNoDownload.BackColor = System.Drawing.Color.FromArgb(255, 192, 128);
        }

        private void timerBtnResetNoDownload_manage(object sender, EventArgs e)
        {
            timerBtnNoDownloadReset.Stop();
            btnResetNoDownload.Enabled = true;
            btnResetNoDownload.Text = "Reset";
            btnResetNoDownload.BackColor = System.Drawing.Color.FromArgb(255, 192, 192);
        }

        /// <summary>
        /// Scans every declared setting and returns true if any has exactly this name; the ==
        /// comparison is case-sensitive.
        /// </summary>
        private bool DoesSettingExist(string settingName)
        {
            return Properties.Settings.Default.Properties.Cast<SettingsProperty>().Any(prop => prop.Name == settingName);
        }

        /// <summary>
        /// Disables the button during the 3000 ms interval, so a second click cannot start the
        /// timer again before Tick re-enables it.
        /// </summary>
        private void btnSaveNoDelete_Click(object sender, EventArgs e)
        {
            // Save the list of files not to delete
            btnSaveNoDelete.Enabled = false;
            btnSaveNoDelete.Text = "Saved !";
            btnSaveNoDelete.BackColor = System.Drawing.Color.Gray;

            // create timer
            timerBtnNoDeleteSave.Interval = 3000;
            // Removing before adding keeps exactly one subscription; without it every click would
            // attach one more handler. Removing a handler that is not attached does nothing.
            timerBtnNoDeleteSave.Tick -= new EventHandler(timerBtnSaveNoDelete_manage);
            timerBtnNoDeleteSave.Tick += new EventHandler(timerBtnSaveNoDelete_manage);
            timerBtnNoDeleteSave.Start();

            // save setting
            Properties.Settings.Default["filePermissions_noDelete"] = richTextBoxNoDelete.Text;
            // Assigning the indexer only changes the in-memory value; Save writes it to the user's
            // settings file so the next loadUserSettings sees it.
            Properties.Settings.Default.Save();
        }

        private void btnCopyNoDelete_Click(object sender, EventArgs e)
        {
            // Copy the text to the clipboard
            btnCopyNoDelete.Enabled = false;
            btnCopyNoDelete.Text = "Copied !";
            btnCopyNoDelete.BackColor = System.Drawing.Color.Gray;

            // create timer
            timerBtnNoDeleteCopy.Interval = 3000;
            timerBtnNoDeleteCopy.Tick -= new EventHandler(timerBtnCopyNoDelete_manage);
            timerBtnNoDeleteCopy.Tick += new EventHandler(timerBtnCopyNoDelete_manage);
            timerBtnNoDeleteCopy.Start();

            // copy to clipboard
            if (richTextBoxNoDelete.Text != null)
            {
                // Clipboard.SetText throws on an empty string, so an empty list leaves the
                // clipboard untouched while the button still shows "Copied !".
                if (richTextBoxNoDelete.Text != "")
                {
                    Clipboard.SetText(richTextBoxNoDelete.Text);
                }
            }
        }

        /// <summary>
        /// Reset changes only the text box; the stored setting keeps its old value until Save is
        /// clicked.
        /// </summary>
        private void btnResetNoDelete_Click(object sender, EventArgs e)
        {
            // Reset to default settings
            btnResetNoDelete.Enabled = false;
            btnResetNoDelete.Text = "Reset !";
            btnResetNoDelete.BackColor = System.Drawing.Color.Gray;

            // create timer
            timerBtnNoDeleteReset.Interval = 3000;
            timerBtnNoDeleteReset.Tick -= new EventHandler(timerBtnResetNoDelete_manage);
            timerBtnNoDeleteReset.Tick += new EventHandler(timerBtnResetNoDelete_manage);
            timerBtnNoDeleteReset.Start();

            // reset to default
            reset_noDelete();
        }

        /// <summary>
        /// Same flow as the noDelete Save, writing to the "filePermissions_noDownload" setting.
        /// </summary>
        private void btnSaveNoDownload_Click(object sender, EventArgs e)
        {
            // Save the list of files not to download
            btnSaveNoDownload.Enabled = false;
            btnSaveNoDownload.Text = "Saved !";
            btnSaveNoDownload.BackColor = System.Drawing.Color.Gray;

            // create timer
            timerBtnNoDownloadSave.Interval = 3000;
            timerBtnNoDownloadSave.Tick -= new EventHandler(timerBtnSaveNoDownload_manage);
            timerBtnNoDownloadSave.Tick += new EventHandler(timerBtnSaveNoDownload_manage);
            timerBtnNoDownloadSave.Start();

            // save setting
            Properties.Settings.Default["filePermissions_noDownload"] = richTextBoxNoDownload.Text;
            Properties.Settings.Default.Save();
        }

        private void btnCopyNoDownload_Click(object sender, EventArgs e)
        {
            // Copy the text to the clipboard
            btnCopyNoDownload.Enabled = false;
            btnCopyNoDownload.Text = "Copied !";
            btnCopyNoDownload.BackColor = System.Drawing.Color.Gray;

            // create timer
            timerBtnNoDownloadCopy.Interval = 3000;
            timerBtnNoDownloadCopy.Tick -= new EventHandler(timerBtnCopyNoDownload_manage);
            timerBtnNoDownloadCopy.Tick += new EventHandler(timerBtnCopyNoDownload_manage);
            timerBtnNoDownloadCopy.Start();

            // copy to clipboard
            if (richTextBoxNoDownload.Text != null)
            {
                if (richTextBoxNoDownload.Text != "")
                {
                    // Copies the text exactly as shown, including any trailing newline.
                    Clipboard.SetText(richTextBoxNoDownload.Text);
                }
            }
        }

        private void btnResetNoDownload_Click(object sender, EventArgs e)
        {
            // Reset to default settings
            btnResetNoDownload.Enabled = false;
            btnResetNoDownload.Text = "Reset !";
            btnResetNoDownload.BackColor = System.Drawing.Color.Gray;

            // create timer
            timerBtnNoDownloadReset.Interval = 3000;
            timerBtnNoDownloadReset.Tick -= new EventHandler(timerBtnResetNoDownload_manage);
            timerBtnNoDownloadReset.Tick += new EventHandler(timerBtnResetNoDownload_manage);
            timerBtnNoDownloadReset.Start();

            // reset to default
            reset_noDownload();
        }

        /// <summary>
        /// The noDownload default is an empty list.
        /// </summary>
        private void reset_noDownload()
        {
            // Set default.
            richTextBoxNoDownload.Text = "";
        }

        /// <summary>
        /// The noDelete default is three wildcard patterns followed by specific file names, one per
        /// line with a trailing newline.
        /// </summary>
        private void reset_noDelete()
        {
            // Set default.
            richTextBoxNoDelete.Text = "*.dat\n*.cfg\n*.exe\ncgamex86.dll\nctf_tartirus.pk3\nctf_vor2.pk3\ndm_ctf_voy1.pk3\nhm_ctf_exigent.pk3\nlocpak1.pk3\nlocpak1_en.pk3\nlocpak1_de.pk3\nlocpak50.pk3\npak10.pk3\npak15.pk3\npak16.pk3\npak20.pk3\npak30.pk3\npak31.pk3\npak32.pk3\npak50.pk3\n";
        }

        /// <summary>
        /// A null or empty stored value is treated the same as no value. Example: saving an empty
        /// noDelete list stores "", and on the next load the default list reappears instead of an
        /// empty box.
        /// </summary>
        private void loadUserSettings()
        {
            // Check if the setting is saved in user profiles
            if (!String.IsNullOrEmpty((string)Properties.Settings.Default["filePermissions_noDelete"]))
            {
                // get saved setting
                richTextBoxNoDelete.Text = (string)Properties.Settings.Default["filePermissions_noDelete"];
            }else{
                reset_noDelete();
            }

            // For noDownload both branches yield an empty box when nothing is saved, because its
            // default is empty.
            if (!String.IsNullOrEmpty((string)Properties.Settings.Default["filePermissions_noDownload"]))
            {
                // get saved setting
                richTextBoxNoDownload.Text = (string)Properties.Settings.Default["filePermissions_noDownload"];
            }else{
                reset_noDownload();
            }
        }

        protected override void Dispose(bool disposing)
        {
            // The container is disposed only when disposing is true and it was created; the timers
            // are not added to it.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates every control, then lets ApplyResources set each one's size, position and text
        /// from the form's resources by name, while colours and click handlers are set in code.
        /// SuspendLayout and ResumeLayout bracket the changes so layout runs once at the end.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(filePermissions));
            this.flowLayoutPanel1 = new FlowLayoutPanel();
            this.label1 = new Label();
            this.groupBox1 = new GroupBox();
            this.btnSaveNoDelete = new Button();
            this.btnCopyNoDelete = new Button();
            this.btnResetNoDelete = new Button();
            this.richTextBoxNoDelete = new RichTextBox();
            this.groupBox2 = new GroupBox();
            this.btnSaveNoDownload = new Button();
            this.btnCopyNoDownload = new Button();
            this.btnResetNoDownload = new Button();
            this.richTextBoxNoDownload = new RichTextBox();
            this.flowLayoutPanel2 = new FlowLayoutPanel();
            this.label2 = new Label();
            this.flowLayoutPanel1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.flowLayoutPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Controls.Add(this.label1);
            resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.FlatStyle = FlatStyle.Flat;
            this.label1.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.label1.Name = "label1";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.btnSaveNoDelete);
            this.groupBox1.Controls.Add(this.btnCopyNoDelete);
            this.groupBox1.Controls.Add(this.btnResetNoDelete);
            this.groupBox1.Controls.Add(this.richTextBoxNoDelete);
            this.groupBox1.Controls.Add(this.flowLayoutPanel1);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.ForeColor = System.Drawing.Color.Orange;
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // btnSaveNoDelete
            // 
            this.btnSaveNoDelete.BackColor = System.Drawing.Color.FromArgb(192, 255, 192);
            resources.ApplyResources(this.btnSaveNoDelete, "btnSaveNoDelete");
            this.btnSaveNoDelete.ForeColor = System.Drawing.Color.Black;
            this.btnSaveNoDelete.Name = "btnSaveNoDelete";
            this.btnSaveNoDelete.UseVisualStyleBackColor = false;
            this.btnSaveNoDelete.Click += new EventHandler(this.btnSaveNoDelete_Click);
            // 
            // btnCopyNoDelete
            // 
            this.btnCopyNoDelete.BackColor = System.Drawing.Color.FromArgb(255, 192, 128);
            resources.ApplyResources(this.btnCopyNoDelete, "btnCopyNoDelete");
            this.btnCopyNoDelete.ForeColor = System.Drawing.Color.Black;
            this.btnCopyNoDelete.Name = "btnCopyNoDelete";
            this.btnCopyNoDelete.UseVisualStyleBackColor = false;
            this.btnCopyNoDelete.Click += new EventHandler(this.btnCopyNoDelete_Click);
            // 
            // btnResetNoDelete
            // 
            this.btnResetNoDelete.BackColor = System.Drawing.Color.FromArgb(255, 192, 192);
            resources.ApplyResources(this.btnResetNoDelete, "btnResetNoDelete");
            this.btnResetNoDelete.ForeColor = System.Drawing.Color.Black;
            this.btnResetNoDelete.Name = "btnResetNoDelete";
            this.btnResetNoDelete.UseVisualStyleBackColor = false;
            this.btnResetNoDelete.Click += new EventHandler(this.btnResetNoDelete_Click);
            // 
            // richTextBoxNoDelete
            // 
            this.richTextBoxNoDelete.BackColor = System.Drawing.Color.FromArgb(0, 64, 64);
            resources.ApplyResources(this.richTextBoxNoDelete, "richTextBoxNoDelete");
            this.richTextBoxNoDelete.ForeColor = System.Drawing.Color.White;
            this.richTextBoxNoDelete.Name = "richTextBoxNoDelete";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.btnSaveNoDownload);
            this.groupBox2.Controls.Add(this.btnCopyNoDownload);
            this.groupBox2.Controls.Add(this.btnResetNoDownload);
            this.groupBox2.Controls.Add(this.richTextBoxNoDownload);
            this.groupBox2.Controls.Add(this.flowLayoutPanel2);
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.ForeColor = System.Drawing.Color.Orange;
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // btnSaveNoDownload
            // 
            this.btnSaveNoDownload.BackColor = System.Drawing.Color.FromArgb(192, 255, 192);
            resources.ApplyResources(this.btnSaveNoDownload, "btnSaveNoDownload");
            this.btnSaveNoDownload.ForeColor = System.Drawing.Color.Black;
            this.btnSaveNoDownload.Name = "btnSaveNoDownload";
            this.btnSaveNoDownload.UseVisualStyleBackColor = false;
            this.btnSaveNoDownload.Click += new EventHandler(this.btnSaveNoDownload_Click);
            // 
            // btnCopyNoDownload
            // 
            this.btnCopyNoDownload.BackColor = System.Drawing.Color.FromArgb(255, 192, 128);
            resources.ApplyResources(this.btnCopyNoDownload, "btnCopyNoDownload");
            this.btnCopyNoDownload.ForeColor = System.Drawing.Color.Black;
            this.btnCopyNoDownload.Name = "btnCopyNoDownload";
            this.btnCopyNoDownload.UseVisualStyleBackColor = false;
            this.btnCopyNoDownload.Click += new EventHandler(this.btnCopyNoDownload_Click);
            // 
            // btnResetNoDownload
            // 
            this.btnResetNoDownload.BackColor = System.Drawing.Color.FromArgb(255, 192, 192);
            resources.ApplyResources(this.btnResetNoDownload, "btnResetNoDownload");
            this.btnResetNoDownload.ForeColor = System.Drawing.Color.Black;
            this.btnResetNoDownload.Name = "btnResetNoDownload";
            this.btnResetNoDownload.UseVisualStyleBackColor = false;
            this.btnResetNoDownload.Click += new EventHandler(this.btnResetNoDownload_Click);
            // 
            // richTextBoxNoDownload
            // 
            this.richTextBoxNoDownload.BackColor = System.Drawing.Color.FromArgb(0, 64, 64);
            resources.ApplyResources(this.richTextBoxNoDownload, "richTextBoxNoDownload");
            this.richTextBoxNoDownload.ForeColor = System.Drawing.Color.White;
            this.richTextBoxNoDownload.Name = "richTextBoxNoDownload";
            // 
            // flowLayoutPanel2
            // 
            this.flowLayoutPanel2.Controls.Add(this.label2);
            resources.ApplyResources(this.flowLayoutPanel2, "flowLayoutPanel2");
            this.flowLayoutPanel2.Name = "flowLayoutPanel2";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.FlatStyle = FlatStyle.Flat;
            this.label2.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.label2.Name = "label2";
            // 
            // filePermissions
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.Name = "filePermissions";
            this.Load += new EventHandler(this.filePermissions_Load);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.flowLayoutPanel2.ResumeLayout(false);
            this.flowLayoutPanel2.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
