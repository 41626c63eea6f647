/*
 * Shows a dialog that writes a chosen master server name into a game executable in the configured
 * game directory. On load, the executable list is filled from the directory's .exe files, and each
 * name passes through return_stringFileNameIfValidExeOnly, which first strips the path via
 * return_stringFileNameDotExtensionOnly. The Modify button reads the whole selected file,
 * overwrites bytes at a fixed offset with the ASCII name plus a terminating zero, and writes the
 * file back. It then shows a done box, which a timer hides again after 3.5 seconds. Editing the
 * name can enable that button, and Reset puts back the configured original name.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Linq;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace TelbeRia
{
    public class setMaster : Form
    {
        private GroupBox setMasterServerGroup;
        private FlowLayoutPanel flowLayoutPanel1;
        private Label labelSetcdkeyhere1;
        private Button btnAboutDismiss;
        private Button setMasterReplace;
        private Button setMasterResetNew;
        private ComboBox txtBoxSetMasterNew;
        private ComboBox cbSetMasterExe;
        private Label labelSetMasterDone;
        private Label labalSetMasterNewMasterInfo;
        private GroupBox groupBoxSetMasterDone;
        private readonly Timer timerMasterSetDoneInfoHide = new Timer();                                                    // Timer for MasterServer Change DONE info timer
        private IContainer components = null;

        //-------------------------------------------------------------------------------
        // call when loading
        public setMaster()
        {
            // InitializeComponent must run first, because every handler below reads or writes the
            // controls it creates.
            InitializeComponent();
        }
        /// <summary>
        /// Fills the executable list each time the form loads and preselects a known game
        /// executable when one is present.
        /// </summary>
        private void setMaster_Load(System.Object sender, System.EventArgs e)

        {
            cbSetMasterExe.Items.Clear();
            if (Globals.CONFIGURATION_gameDirectory != null)
            {
                // Count() counts the characters of the path string, so a directory path of two
                // characters or fewer is skipped.
                if (Globals.CONFIGURATION_gameDirectory.Count() > 2) // more than 2
                {
                    if (Directory.Exists(Globals.CONFIGURATION_gameDirectory))
                    {
                        string[] fileEntries = Directory.GetFiles(Globals.CONFIGURATION_gameDirectory, "*.exe");
                        foreach (string fileName in fileEntries)
                        {
                            string filenameRtn = return_stringFileNameIfValidExeOnly(Path.GetFileName(fileName));
                            // Names are lowercased before being added, so the list holds lowercase
                            // names even when the files on disk use capitals.
                            filenameRtn = filenameRtn.ToLower();
                            // An empty string means return_stringFileNameIfValidExeOnly rejected
                            // the name.
                            if (filenameRtn != "")
                            {
                                cbSetMasterExe.Items.Add(filenameRtn);
                            }
                        }
                        // quake3.exe wins over ef2.exe when both exist; if neither exists, no
                        // entry is preselected.
                        if (File.Exists(Globals.CONFIGURATION_gameDirectory + "\\quake3.exe"))
                        {
                            cbSetMasterExe.SelectedIndex = cbSetMasterExe.FindStringExact("quake3.exe");
                        }
                        else if (File.Exists(Globals.CONFIGURATION_gameDirectory + "\\ef2.exe"))
                        {
                            cbSetMasterExe.SelectedIndex = cbSetMasterExe.FindStringExact("ef2.exe");
                        }
                    }
                }
            }
        }
        private void setMasterResetNew_Click(System.Object sender, System.EventArgs e)
        {
            txtBoxSetMasterNew.Text = Globals.CONFIGURATION_originalMaster;
        }
        private void btnAboutDismiss_Click(System.Object sender, System.EventArgs e)
        {
            Close();
        }
        private void setMasterReplace_Click(System.Object sender, System.EventArgs e)
        {
        

            if (cbSetMasterExe.Text != null)
            {
                // The combo box text is used whether it was picked or typed, so any file name that
                // exists in the game directory can be patched.
                if (File.Exists(Globals.CONFIGURATION_gameDirectory + "\\" + cbSetMasterExe.Text))
                {
                    // The caption saved here is restored after whichever of the three outcomes
                    // below runs.
                    string btnText_current = setMasterReplace.Text;
                    setMasterReplace.Text = Globals.LANGUAGE_workingDotDotDot;

                    //------------------------------------------------------------------------
                    //this is where the modifying of the EF2 game file for changing the master data is to be a success
                    int iy;

                    // create byte arry of ef2.exe or any function for EF2
                    byte[] f_data = File.ReadAllBytes((Globals.CONFIGURATION_gameDirectory) + "\\" + cbSetMasterExe.Text);
                    // Encoding.ASCII gives one byte per character and turns non-ASCII characters
                    // into '?', so the byte count equals the text length.
                    byte[] f_CommandText = System.Text.Encoding.ASCII.GetBytes(txtBoxSetMasterNew.Text);    // get bytes of target server using as ASCII not UTF8\unicode

                    long f_offset = 2265820L;                                     // location of the master server name in the exe
                    // The limit is in bytes; a 24-character name fills offset to offset+23, and
                    // its zero goes at offset+24.
                    if (f_CommandText.Length > 24)
                    {
                        MessageBox.Show("Maximum: 24 chars! The given text was to long.", "To long", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
                    }
                    else if (f_data.Length <= f_offset + f_CommandText.Length)
                    {
                        // The text and its terminating zero must fit in the file, or nothing is written.
                        MessageBox.Show("The file '" + cbSetMasterExe.Text + "' is too small to hold the master server name.", "Too small", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
                    }
                    else
                    {
                        // The file holds at least offset + length + 1 bytes here. Bytes after the
                        // terminator keep their old values.
                        for (iy = 0; iy < f_CommandText.Length; iy++)
                        {
                            f_data[f_offset + iy] = f_CommandText[iy];               // as ASCII now
                        }   // for
                        // After the loop iy equals the name length, so the zero lands right after
                        // the last character; for example, a 10-byte name puts it at offset+10.
                        f_data[f_offset + iy] = 0;                                   // adds a 0 at the end.

                        //now write file
                        File.WriteAllBytes((Globals.CONFIGURATION_gameDirectory) + "\\" + cbSetMasterExe.Text, f_data);

                        //------------------------------------------------------------------------
                        groupBoxSetMasterDone.Show();                                        // informs users it's done

                        timerMasterSetDoneInfoHide.Interval = 3500;                                                         // set infomer timeout to 3.5 sec
                        // Removing before adding keeps exactly one handler attached, so repeated
                        // successful writes do not run the hide logic several times per tick.
                        timerMasterSetDoneInfoHide.Tick -= ui_setMasterDialogInfoDoneHideTimer;
                        timerMasterSetDoneInfoHide.Tick += ui_setMasterDialogInfoDoneHideTimer;
                        timerMasterSetDoneInfoHide.Start();

                        txtBoxSetMasterNew.Text = txtBoxSetMasterNew.Text;
                        // The label shows the text that was just written, inside the done box
                        // shown above.
                        labalSetMasterNewMasterInfo.Text = "Set: '" + txtBoxSetMasterNew.Text + "'";        //information the user was successfull after all the hard work!
                    }
                    setMasterReplace.Text = btnText_current;
                }
                else
                {
                    // error report for no folder found
                    MessageBox.Show(Globals.LANGUAGE_dialogMessage_file + "'" + cbSetMasterExe.Text + "'" + Globals.LANGUAGE_dialogMessage_wasNotFoundIn + Globals.CONFIGURATION_gameDirectory, Globals.LANGUAGE_dialogMessage_folderNotFound_title, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
                }
            }
        }
        

        //-------------------------------------------------------------------------------
        // call by timer to hide the done info again
        private void ui_setMasterDialogInfoDoneHideTimer(System.Object sender, System.EventArgs e)
        {
            // Stopping here makes the timer fire once per successful write; the next write starts
            // it again.
            timerMasterSetDoneInfoHide.Stop();
            groupBoxSetMasterDone.Hide();
        }


        //-------------------------------------------------------------------------------
        // detect changes in text and enable the set button
        private void txtBoxSetMasterNew_TextChanged(System.Object sender, System.EventArgs e)
        {

            // The button is enabled only for text that matches neither known master name; nothing
            // in this handler disables it again if the text later returns to one of them.
            if (txtBoxSetMasterNew.Text != Globals.CONFIGURATION_originalMaster) // if the text is none of the known masters then enable the set button
            {
                if (txtBoxSetMasterNew.Text != Globals.CONFIGURATION_communityMaster)
                {
                    setMasterReplace.Enabled = true;
                    setMasterReplace.Show();
                }
            }
        }

        /// <summary>
        /// Reads the whole file into memory and replaces every match of searchText, which is a
        /// regular expression pattern and not literal text. It then overwrites the file through
        /// StreamWriter. replaceText may use substitutions such as $1.
        /// </summary>
        public static void ReplaceInFile(string filePath, string searchText, string replaceText)
        {
            string content = string.Empty;
            using(StreamReader reader = new StreamReader(filePath))
            {
                content = reader.ReadToEnd();
                reader.Close();
            }
            content = Regex.Replace(content,searchText,replaceText);
            using(StreamWriter writer = new StreamWriter(filePath))
            {
                writer.Write(content);
                writer.Close();
            }
        }

        /// <summary>
        /// Turns each pair of hex digits into one character; for example, "4142" gives "AB". The
        /// input needs an even number of digits so that Substring always finds a full pair.
        /// </summary>
        public string HEX2ASCII(string hex)
        {
            string HEXInASCII = string.Empty;
            for (int i = 0; i < hex.Length; i += 2)
            {
                string HEXChar = hex.Substring(i, 2);
                HEXInASCII += char.ConvertFromUtf32(Convert.ToInt32(HEXChar, 16));
            }
            return HEXInASCII;
        }
        /// <summary>
        /// Works in the opposite direction to HEX2ASCII: each UTF-8 byte becomes two uppercase hex
        /// digits, so "AB" gives "4142", and a non-ASCII character gives two or more pairs.
        /// </summary>
        public string ASCIITOHex(string ascii)
        {
            StringBuilder sb = new StringBuilder();
            byte[] stringbytes = Encoding.UTF8.GetBytes(ascii);
            foreach (byte b in stringbytes)
            {
                sb.Append(string.Format("{0:x2}", b));
            }
            return sb.ToString().ToUpper();
        }


        //-------------------------------------------------------------------------------
        // Finds valid .exe filenames in game directory  
        public string return_stringFileNameIfValidExeOnly(string sFilename)
        {
            // The path is stripped first, so only the file name is checked against the rejected
            // names below.
            sFilename = return_stringFileNameDotExtensionOnly(sFilename);                    // get filename with .extension

            bool foundDot = false;                                                          // check if .file has a valid extension '.exe'
            var newFilenameExt = "";                                                         // new filename only with ext added back on

            // Everything from the first dot onward is collected, so "a.b.exe" yields ".b.exe" and
            // is rejected, while "Game.EXE" yields ".EXE" and passes the case-insensitive check.
            foreach (char c in sFilename)                                                   // find "." and write the following chars to var
            {
                if (c == '.')
                {
                    foundDot = true;
                }
                if (foundDot)
                {
                    newFilenameExt += c;
                }
            }
            // remove all the uneeded executibles from auto detect from choice
            if (newFilenameExt.ToLower() != ".exe" ||                                        // if file isn't an executable
                sFilename.ToLower() == "unins000.exe" ||                                     // or a install file
                sFilename.ToLower() == "wiseupdt.exe" ||                                     // or a install file
                sFilename.ToLower() == "privenia coop mod updater.exe"                  // or THIS tool as you cannot update yourself this way
                )
            {
                // Returning an empty string tells the caller to leave this file out of the list.
                sFilename = "";                                                             // then filename is invalid, therefor - reset
            }
            return sFilename;
        }

        //-------------------------------------------------------------------------------
        // Takes a \path\stucture\of\filename.extension and returns filename.extension only.
        public string return_stringFileNameDotExtensionOnly(string sInput)
        {
            // List of chars not to have in filename to remove later
            var charsToRemove = new HashSet<char>() { '?', '&', '^', '$', '#', '@', '!', '(', ')', ',', ':', ';', '<', '>', '’', '\'', '*', };
            // Traced example: "C:\games\my(1).exe" drops ':' '(' ')', clears at each backslash,
            // and returns "my1.exe".
            var sb = new System.Text.StringBuilder(sInput.Length);
            foreach (char c in sInput)
            {
                if (charsToRemove.Contains(c) == false)
                {
                    // Only the backslash acts as a separator here; a forward slash is kept as part
                    // of the name.
                    if (c == '\\')                                                            // (track pointer)      found item to remove
                    {
                        sb.Clear();                                                          // clear so that only file name and extension is in sb
                    }
                    else
                    {
                        sb.Append(c);                                                        // (track pointer)      append to end of line
                    }
                }
            }
            return sb.ToString();                                                            // turn builder to string
        }

        /// <summary>
        /// Disposes the designer component container along with the form when disposing is true.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds and lays out every control and wires the Click, TextChanged and Load handlers.
        /// The name box gets its Text before its TextChanged handler is attached, so the initial
        /// value does not run txtBoxSetMasterNew_TextChanged. The done box starts hidden. It is
        /// added to the form before the other controls, which puts it on top when shown.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(setMaster));
            setMasterServerGroup = new GroupBox();
            cbSetMasterExe = new ComboBox();
            setMasterReplace = new Button();
            setMasterResetNew = new Button();
            txtBoxSetMasterNew = new ComboBox();
            flowLayoutPanel1 = new FlowLayoutPanel();
            labelSetcdkeyhere1 = new Label();
            groupBoxSetMasterDone = new GroupBox();
            labalSetMasterNewMasterInfo = new Label();
            labelSetMasterDone = new Label();
            btnAboutDismiss = new Button();
            setMasterServerGroup.SuspendLayout();
            flowLayoutPanel1.SuspendLayout();
            groupBoxSetMasterDone.SuspendLayout();
            this.SuspendLayout();
            // 
            // setMasterServerGroup
            // 
            setMasterServerGroup.Controls.Add(cbSetMasterExe);
            setMasterServerGroup.Controls.Add(setMasterReplace);
            setMasterServerGroup.Controls.Add(setMasterResetNew);
            setMasterServerGroup.Controls.Add(txtBoxSetMasterNew);
            setMasterServerGroup.Controls.Add(flowLayoutPanel1);
            setMasterServerGroup.Font = new Font("Microsoft Sans Serif", 10f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            setMasterServerGroup.ForeColor = Color.Orange;
            setMasterServerGroup.Location = new Point(12, 12);
            setMasterServerGroup.Name = "setMasterServerGroup";
            setMasterServerGroup.Size = new Size(774, 257);
            setMasterServerGroup.TabIndex = 1;
            setMasterServerGroup.TabStop = false;
            setMasterServerGroup.Text = "Set New Master Server for EF2 in exe file";
            // 
            // cbSetMasterExe
            // 
            cbSetMasterExe.BackColor = Color.FromArgb(0, 64, 64);
            cbSetMasterExe.FlatStyle = FlatStyle.Flat;
            cbSetMasterExe.ForeColor = Color.Aqua;
            cbSetMasterExe.FormattingEnabled = true;
            cbSetMasterExe.Location = new Point(4, 222);
            cbSetMasterExe.Name = "cbSetMasterExe";
            cbSetMasterExe.Size = new Size(276, 28);
            cbSetMasterExe.TabIndex = 31;
            cbSetMasterExe.Text = "Select your Game exe";
            // 
            // setMasterReplace
            // 
            setMasterReplace.BackColor = Color.FromArgb(192, 255, 192);
            setMasterReplace.FlatStyle = FlatStyle.Flat;
            setMasterReplace.Font = new Font("Microsoft Sans Serif", 10.2f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            setMasterReplace.ForeColor = Color.Black;
            setMasterReplace.Location = new Point(548, 222);
            setMasterReplace.Name = "setMasterReplace";
            // 30 high, not 28: scaled down by the form font under Mono, a 28-high button draws no caption.
            setMasterReplace.Size = new Size(220, 30);
            setMasterReplace.TabIndex = 11;
            setMasterReplace.Text = "Modify EXE now";
            setMasterReplace.UseVisualStyleBackColor = false;
            setMasterReplace.Click += new EventHandler(setMasterReplace_Click);
            // 
            // setMasterResetNew
            // 
            setMasterResetNew.BackColor = Color.FromArgb(255, 192, 192);
            setMasterResetNew.FlatStyle = FlatStyle.Flat;
            setMasterResetNew.ForeColor = Color.Black;
            setMasterResetNew.Location = new Point(442, 186);
            setMasterResetNew.Name = "setMasterResetNew";
            setMasterResetNew.Size = new Size(100, 30);
            setMasterResetNew.TabIndex = 16;
            setMasterResetNew.Text = "Reset";
            setMasterResetNew.UseVisualStyleBackColor = false;
            setMasterResetNew.Click += new EventHandler(setMasterResetNew_Click);
            // 
            // txtBoxSetMasterNew
            // 
            txtBoxSetMasterNew.BackColor = Color.FromArgb(255, 255, 192);
            txtBoxSetMasterNew.Font = new Font("Microsoft Sans Serif", 10.2f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            txtBoxSetMasterNew.ForeColor = Color.Black;
            txtBoxSetMasterNew.FormattingEnabled = true;
            txtBoxSetMasterNew.ItemHeight = 20;
            txtBoxSetMasterNew.Items.AddRange(new object[] { "ef2master.activision.com", "lobby.gamelist.example" });
            txtBoxSetMasterNew.Location = new Point(286, 222);
            txtBoxSetMasterNew.Name = "txtBoxSetMasterNew";
            txtBoxSetMasterNew.Size = new Size(256, 28);
            txtBoxSetMasterNew.TabIndex = 15;
            txtBoxSetMasterNew.Text = "lobby.gamelist.example";
            txtBoxSetMasterNew.TextChanged += new EventHandler(txtBoxSetMasterNew_TextChanged);
            // 
            // flowLayoutPanel1
            // 
            flowLayoutPanel1.Controls.Add(labelSetcdkeyhere1);
            flowLayoutPanel1.Location = new Point(4, 21);
            flowLayoutPanel1.Name = "flowLayoutPanel1";
            flowLayoutPanel1.Size = new Size(770, 195);
            flowLayoutPanel1.TabIndex = 2;
            // 
            // labelSetcdkeyhere1
            // 
            labelSetcdkeyhere1.AutoSize = true;
            labelSetcdkeyhere1.Font = new Font("Microsoft Sans Serif", 10.2f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            labelSetcdkeyhere1.ForeColor = Color.WhiteSmoke;
            labelSetcdkeyhere1.Location = new Point(3, 0);
            labelSetcdkeyhere1.Name = "labelSetcdkeyhere1";
            labelSetcdkeyhere1.Size = new Size(759, 160);
            labelSetcdkeyhere1.TabIndex = 1;
            labelSetcdkeyhere1.Text = resources.GetString("labelSetcdkeyhere1.Text");
            // 
            // groupBoxSetMasterDone
            // 
            groupBoxSetMasterDone.BackColor = Color.FromArgb(64, 64, 64);
            groupBoxSetMasterDone.Controls.Add(labalSetMasterNewMasterInfo);
            groupBoxSetMasterDone.Controls.Add(labelSetMasterDone);
            groupBoxSetMasterDone.Font = new Font("Microsoft Sans Serif", 12f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            groupBoxSetMasterDone.ForeColor = Color.FromArgb(255, 128, 0);
            groupBoxSetMasterDone.Location = new Point(203, 76);
            groupBoxSetMasterDone.Name = "groupBoxSetMasterDone";
            groupBoxSetMasterDone.Size = new Size(393, 188);
            groupBoxSetMasterDone.TabIndex = 11;
            groupBoxSetMasterDone.TabStop = false;
            groupBoxSetMasterDone.Text = "Set New Master";
            groupBoxSetMasterDone.Visible = false;
            // 
            // labalSetMasterNewMasterInfo
            // 
            labalSetMasterNewMasterInfo.AutoSize = true;
            labalSetMasterNewMasterInfo.Location = new Point(6, 44);
            labalSetMasterNewMasterInfo.Name = "labalSetMasterNewMasterInfo";
            labalSetMasterNewMasterInfo.Size = new Size(64, 25);
            labalSetMasterNewMasterInfo.TabIndex = 11;
            labalSetMasterNewMasterInfo.Text = "label4";
            // 
            // labelSetMasterDone
            // 
            labelSetMasterDone.AutoSize = true;
            labelSetMasterDone.Font = new Font("Microsoft Sans Serif", 48f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            labelSetMasterDone.ForeColor = Color.FromArgb(224, 224, 224);
            labelSetMasterDone.Location = new Point(96, 67);
            labelSetMasterDone.Name = "labelSetMasterDone";
            labelSetMasterDone.Size = new Size(251, 91);
            labelSetMasterDone.TabIndex = 0;
            labelSetMasterDone.Text = "Done!";
            // 
            // btnAboutDismiss
            // 
            btnAboutDismiss.AutoSize = true;
            btnAboutDismiss.BackColor = Color.FromArgb(0, 64, 64);
            btnAboutDismiss.FlatAppearance.BorderSize = 0;
            btnAboutDismiss.FlatStyle = FlatStyle.Flat;
            btnAboutDismiss.Font = new Font("Microsoft Sans Serif", 7.8f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            btnAboutDismiss.ForeColor = Color.Aqua;
            btnAboutDismiss.Location = new Point(329, 275);
            btnAboutDismiss.Name = "btnAboutDismiss";
            btnAboutDismiss.Size = new Size(140, 27);
            btnAboutDismiss.TabIndex = 9;
            btnAboutDismiss.Text = "Dismiss";
            btnAboutDismiss.UseCompatibleTextRendering = true;
            btnAboutDismiss.UseVisualStyleBackColor = false;
            btnAboutDismiss.Click += new EventHandler(btnAboutDismiss_Click);
            // 
            // setMaster
            // 
            this.AutoScaleDimensions = new SizeF(10f, 20f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.FromArgb(64, 64, 64);
            this.ClientSize = new Size(798, 309);
            this.Controls.Add(groupBoxSetMasterDone);
            this.Controls.Add(btnAboutDismiss);
            this.Controls.Add(setMasterServerGroup);
            this.Font = new Font("Microsoft Sans Serif", 10.2f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            this.ForeColor = Color.FromArgb(224, 224, 224);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.Icon = (Icon)resources.GetObject("$this.Icon");
            this.Margin = new Padding(4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "setMaster";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Set new EF2 Master Server";
            this.Load += new EventHandler(setMaster_Load);
            setMasterServerGroup.ResumeLayout(false);
            flowLayoutPanel1.ResumeLayout(false);
            flowLayoutPanel1.PerformLayout();
            groupBoxSetMasterDone.ResumeLayout(false);
            groupBoxSetMasterDone.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
