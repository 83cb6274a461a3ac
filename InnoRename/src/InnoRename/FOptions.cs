/*
 * Options dialog for application-wide settings held in static members of FMain. The constructor
 * fills each label from the resource manager and copies the FMain values into the controls. OK
 * copies them back and adds or removes this executable's entry in the current user's Windows Run
 * key, while Cancel just closes. The static culture and resource manager must be set before the
 * first instance is built.
 */
namespace InnoRename {
  #region Using directives

  using System;
  using System.Resources;
  using System.Globalization;
  using System.ComponentModel;
  using System.Drawing;
  using System.IO;
  using System.Windows.Forms;

  using Nevron.UI;
  using Nevron.UI.WinForm.Controls;

  using Microsoft.Win32;
  #endregion

  public class FOptions : NForm {
    /// <summary>
    /// Both are read by the constructor and the Choose link, so they must be assigned before the
    /// form is created; a null resource manager makes the constructor throw.
    /// </summary>
    public static CultureInfo _Culture = null;
    public static ResourceManager _ResourceManager = null;

    private IContainer components;
    private PictureBox pictureBox1;
    private NButton nButtonOK;
    private NCheckBox nCheckBoxStartWithWindows;
    private NCheckBox nCheckBoxMinimizeTray;
    private Nevron.UI.WinForm.Controls.NButton nButtonCancel;
    private Nevron.UI.WinForm.Controls.NTextBox nTextBoxStartConfigFile;
    private Label labelStartWithThisConfigFile;
    private LinkLabel linkLabelChooseConfigFile;
    private OpenFileDialog openFileDialog;
    private NCheckBox nCheckBoxExecuteConfigFileAtStartup;
    private NCheckBox nCheckBoxRenameExistingFile;

    public FOptions() {
      //
      // Required for designer support
      //
      this.InitializeComponent();

      this.Text = _ResourceManager.GetString("txtIDOptionsDialog", _Culture);
      this.nCheckBoxStartWithWindows.Text = _ResourceManager.GetString("txtIDnCheckBoxStartWithWindows", _Culture);
      this.nCheckBoxMinimizeTray.Text = _ResourceManager.GetString("txtIDnCheckBoxMinimizeTray", _Culture);
      this.labelStartWithThisConfigFile.Text = _ResourceManager.GetString("txtIDlabelStartWithThisConfigFile", _Culture);
      this.linkLabelChooseConfigFile.Text = _ResourceManager.GetString("txtIDlinkLabelChooseConfigFile", _Culture);
      this.nCheckBoxExecuteConfigFileAtStartup.Text = _ResourceManager.GetString("txtIDnCheckBoxExecuteConfigFileAtStartup", _Culture);
      this.nCheckBoxRenameExistingFile.Text = _ResourceManager.GetString("txtIDnCheckBoxRenameExistingFile", _Culture);

      // The pixel at (1,1) is taken as the background colour and made transparent throughout a
      // copy of the designer image, which then replaces the image in the picture box.
      Bitmap bitmap = new Bitmap(pictureBox1.Image);
      bitmap.MakeTransparent(bitmap.GetPixel(1, 1));
      this.pictureBox1.Image = bitmap; 

      this.nCheckBoxStartWithWindows.Checked = InnoRename.FMain.StartWithWindows;
      this.nCheckBoxMinimizeTray.Checked = InnoRename.FMain.MinimizeToTray;

      this.nTextBoxStartConfigFile.Text = InnoRename.FMain.StartConfigurationFile;
      // The run-at-startup box is shown checked only when the saved configuration file still
      // exists, whatever the stored setting says.
      if(System.IO.File.Exists(InnoRename.FMain.StartConfigurationFile))
        this.nCheckBoxExecuteConfigFileAtStartup.Checked = InnoRename.FMain.ExecuteConfigFileAtStartup;
      else
        this.nCheckBoxExecuteConfigFileAtStartup.Checked = false;
      this.nCheckBoxRenameExistingFile.Checked = InnoRename.FMain.RenameExistingFile;
    }

    private void nButtonOK_Click(object sender, System.EventArgs e) {
      InnoRename.FMain.StartWithWindows = this.nCheckBoxStartWithWindows.Checked;
      InnoRename.FMain.MinimizeToTray = this.nCheckBoxMinimizeTray.Checked;
      // Trimmed so stray spaces typed around the path are not stored.
      InnoRename.FMain.StartConfigurationFile = this.nTextBoxStartConfigFile.Text.Trim();
      InnoRename.FMain.ExecuteConfigFileAtStartup = this.nCheckBoxExecuteConfigFileAtStartup.Checked;
      InnoRename.FMain.RenameExistingFile = this.nCheckBoxRenameExistingFile.Checked;

      // Opened for writing; only the current user's startup list is touched.
      RegistryKey rkStartup = Registry.CurrentUser.OpenSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Run", true);
    
      if(InnoRename.FMain.StartWithWindows) {
        // An existing InnoRename value is left as it is, even if it points to another executable
        // path.
        if(rkStartup.GetValue("InnoRename") == null)
          rkStartup.SetValue("InnoRename", System.Windows.Forms.Application.ExecutablePath);
      }
      else {
        // With false as the second argument, no exception is raised when the value is absent.
        rkStartup.DeleteValue("InnoRename", false);
      }
      rkStartup.Close();
      this.Close();
    }

    private void nButtonCancel_Click(object sender, System.EventArgs e) {
      this.Close();
    }

    private void linkLabelChooseConfigFile_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e) {
			string sFileName = "";
      this.openFileDialog.InitialDirectory = System.Windows.Forms.Application.StartupPath;
      this.openFileDialog.Title = _ResourceManager.GetString("txtIDDialog_Msg_16", _Culture);
      this.openFileDialog.DefaultExt = "cfg";
      this.openFileDialog.Filter = _ResourceManager.GetString("txtIDDialog_Msg_13", _Culture) + " (*.cfg)|*.cfg|" + _ResourceManager.GetString("txtIDDialog_Msg_14", _Culture) + " (*.*)|*.*";
      this.openFileDialog.Multiselect = false;

      // A cancelled dialog leaves the text box unchanged.
      if(this.openFileDialog.ShowDialog() != DialogResult.OK)
        return;

      sFileName = this.openFileDialog.FileName;
 
      // Only an existing file replaces the current text.
      if(System.IO.File.Exists(sFileName)) {
        this.nTextBoxStartConfigFile.Text = sFileName;
      }
    }

    protected override void Dispose(bool disposing) {
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    /// <summary>
    /// The English texts set here are replaced by localized strings in the constructor, which runs
    /// after this method.
    /// </summary>
    private void InitializeComponent() {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InnoRename.FOptions));
      this.pictureBox1 = new System.Windows.Forms.PictureBox();
      this.nButtonOK = new Nevron.UI.WinForm.Controls.NButton();
      this.nCheckBoxStartWithWindows = new Nevron.UI.WinForm.Controls.NCheckBox();
      this.nCheckBoxMinimizeTray = new Nevron.UI.WinForm.Controls.NCheckBox();
      this.nButtonCancel = new Nevron.UI.WinForm.Controls.NButton();
      this.nTextBoxStartConfigFile = new Nevron.UI.WinForm.Controls.NTextBox();
      this.labelStartWithThisConfigFile = new System.Windows.Forms.Label();
      this.linkLabelChooseConfigFile = new System.Windows.Forms.LinkLabel();
      this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
      this.nCheckBoxExecuteConfigFileAtStartup = new Nevron.UI.WinForm.Controls.NCheckBox();
      this.nCheckBoxRenameExistingFile = new Nevron.UI.WinForm.Controls.NCheckBox();
      ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
      this.SuspendLayout();
      // 
      // pictureBox1
      // 
      this.pictureBox1.BackColor = System.Drawing.Color.Transparent;
      this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
      this.pictureBox1.Location = new System.Drawing.Point(12, 12);
      this.pictureBox1.Name = "pictureBox1";
      this.pictureBox1.Size = new System.Drawing.Size(48, 48);
      this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
      this.pictureBox1.TabIndex = 16;
      this.pictureBox1.TabStop = false;
      // 
      // nButtonOK
      // 
      this.nButtonOK.ButtonProperties.ImageSize = new System.Drawing.Size(30, 30);
      this.nButtonOK.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.nButtonOK.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.nButtonOK.Location = new System.Drawing.Point(150, 267);
      this.nButtonOK.Name = "nButtonOK";
      this.nButtonOK.Size = new System.Drawing.Size(79, 21);
      this.nButtonOK.TabIndex = 15;
      this.nButtonOK.Text = "OK";
      this.nButtonOK.UseVisualStyleBackColor = false;
      this.nButtonOK.Click += new System.EventHandler(this.nButtonOK_Click);
      // 
      // nCheckBoxStartWithWindows
      // 
      this.nCheckBoxStartWithWindows.AutoSize = true;
      this.nCheckBoxStartWithWindows.ButtonProperties.BorderOffset = 2;
      this.nCheckBoxStartWithWindows.Location = new System.Drawing.Point(25, 77);
      this.nCheckBoxStartWithWindows.Name = "nCheckBoxStartWithWindows";
      this.nCheckBoxStartWithWindows.Size = new System.Drawing.Size(117, 17);
      this.nCheckBoxStartWithWindows.TabIndex = 17;
      this.nCheckBoxStartWithWindows.Text = "Start with Windows";
      // 
      // nCheckBoxMinimizeTray
      // 
      this.nCheckBoxMinimizeTray.AutoSize = true;
      this.nCheckBoxMinimizeTray.ButtonProperties.BorderOffset = 2;
      this.nCheckBoxMinimizeTray.Location = new System.Drawing.Point(25, 179);
      this.nCheckBoxMinimizeTray.Name = "nCheckBoxMinimizeTray";
      this.nCheckBoxMinimizeTray.Size = new System.Drawing.Size(98, 17);
      this.nCheckBoxMinimizeTray.TabIndex = 18;
      this.nCheckBoxMinimizeTray.Text = "Minimize to tray";
      // 
      // nButtonCancel
      // 
      this.nButtonCancel.ButtonProperties.ImageSize = new System.Drawing.Size(30, 30);
      this.nButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.nButtonCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.nButtonCancel.Location = new System.Drawing.Point(259, 267);
      this.nButtonCancel.Name = "nButtonCancel";
      this.nButtonCancel.Size = new System.Drawing.Size(79, 21);
      this.nButtonCancel.TabIndex = 19;
      this.nButtonCancel.Text = "Cancel";
      this.nButtonCancel.UseVisualStyleBackColor = false;
      this.nButtonCancel.Click += new System.EventHandler(this.nButtonCancel_Click);
      // 
      // nTextBoxStartConfigFile
      // 
      this.nTextBoxStartConfigFile.Location = new System.Drawing.Point(25, 123);
      this.nTextBoxStartConfigFile.Name = "nTextBoxStartConfigFile";
      this.nTextBoxStartConfigFile.Size = new System.Drawing.Size(372, 18);
      this.nTextBoxStartConfigFile.TabIndex = 20;
      // 
      // labelStartWithThisConfigFile
      // 
      this.labelStartWithThisConfigFile.AutoSize = true;
      this.labelStartWithThisConfigFile.Location = new System.Drawing.Point(22, 106);
      this.labelStartWithThisConfigFile.Name = "labelStartWithThisConfigFile";
      this.labelStartWithThisConfigFile.Size = new System.Drawing.Size(150, 13);
      this.labelStartWithThisConfigFile.TabIndex = 21;
      this.labelStartWithThisConfigFile.Text = "Start with this configuration file";
      // 
      // linkLabelChooseConfigFile
      // 
      this.linkLabelChooseConfigFile.AutoSize = true;
      this.linkLabelChooseConfigFile.BackColor = System.Drawing.Color.Transparent;
      this.linkLabelChooseConfigFile.Location = new System.Drawing.Point(400, 123);
      this.linkLabelChooseConfigFile.Name = "linkLabelChooseConfigFile";
      this.linkLabelChooseConfigFile.Size = new System.Drawing.Size(43, 13);
      this.linkLabelChooseConfigFile.TabIndex = 22;
      this.linkLabelChooseConfigFile.TabStop = true;
      this.linkLabelChooseConfigFile.Text = "Choose";
      this.linkLabelChooseConfigFile.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelChooseConfigFile_LinkClicked);
      // 
      // openFileDialog
      // 
      this.openFileDialog.AddExtension = false;
      // 
      // nCheckBoxExecuteConfigFileAtStartup
      // 
      this.nCheckBoxExecuteConfigFileAtStartup.AutoSize = true;
      this.nCheckBoxExecuteConfigFileAtStartup.ButtonProperties.BorderOffset = 2;
      this.nCheckBoxExecuteConfigFileAtStartup.Location = new System.Drawing.Point(25, 147);
      this.nCheckBoxExecuteConfigFileAtStartup.Name = "nCheckBoxExecuteConfigFileAtStartup";
      this.nCheckBoxExecuteConfigFileAtStartup.Size = new System.Drawing.Size(274, 17);
      this.nCheckBoxExecuteConfigFileAtStartup.TabIndex = 23;
      this.nCheckBoxExecuteConfigFileAtStartup.Text = "Execute configuration file when the application starts";
      // 
      // nCheckBoxRenameExistingFile
      // 
      this.nCheckBoxRenameExistingFile.AutoSize = true;
      this.nCheckBoxRenameExistingFile.ButtonProperties.BorderOffset = 2;
      this.nCheckBoxRenameExistingFile.Location = new System.Drawing.Point(25, 211);
      this.nCheckBoxRenameExistingFile.Name = "nCheckBoxRenameExistingFile";
      this.nCheckBoxRenameExistingFile.Size = new System.Drawing.Size(291, 17);
      this.nCheckBoxRenameExistingFile.TabIndex = 24;
      this.nCheckBoxRenameExistingFile.Text = "Rename an existing file adding a number at the file\'s end";
      // 
      // FOptions
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(489, 300);
      this.Controls.Add(this.nCheckBoxRenameExistingFile);
      this.Controls.Add(this.nCheckBoxExecuteConfigFileAtStartup);
      this.Controls.Add(this.linkLabelChooseConfigFile);
      this.Controls.Add(this.labelStartWithThisConfigFile);
      this.Controls.Add(this.nTextBoxStartConfigFile);
      this.Controls.Add(this.nButtonCancel);
      this.Controls.Add(this.nCheckBoxMinimizeTray);
      this.Controls.Add(this.nCheckBoxStartWithWindows);
      this.Controls.Add(this.pictureBox1);
      this.Controls.Add(this.nButtonOK);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "FOptions";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "Options";
      ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();

    }
    #endregion
  }

}
