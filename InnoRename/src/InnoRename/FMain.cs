/*
 * Main window that lists a folder's files, chains rename actions over them, and saves or loads
 * that setup. ReadConfiguration must run before the constructor, because the constructor takes its
 * captions from the resourceManager and culture that ReadConfiguration sets. Each file row keeps
 * its full path in Tag, and each action row keeps its BaseAction in Tag. RenameFiles calls Init on
 * every action, passes each checked file through RenameFile, then calls DeInit. When the start
 * configuration file is to be executed, FMain_Load renames its files once, and a one-second timer
 * then renames whatever the DirectoryWatcher has collected.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Resources;
using System.Threading;
using System.Windows.Forms;
using Nevron.UI.WinForm.Controls;
using Actions;

namespace InnoRename
{
	/// <summary>
	/// Main window: the files of a folder, the list of actions that renames them, the
	/// configuration files and the options.
	/// </summary>
	public class FMain : Nevron.UI.WinForm.Controls.NForm
	{
		/* The settings kept in the Configuration file beside the exe, after the language */
		public static bool StartWithWindows;
		public static bool MinimizeToTray;
		/// <summary>
		/// An empty path fails File.Exists, so StartWithConfigurationFile then loads nothing.
		/// </summary>
		public static string StartConfigurationFile = "";
		public static bool ExecuteConfigFileAtStartup;
		public static bool RenameExistingFile;
		/// <summary>
		/// Stays null until ReadConfiguration runs; the constructor calls GetString on it.
		/// </summary>
		public static ResourceManager resourceManager;

		/// <summary>
		/// Kept so that WriteConfiguration writes back to the file that was read.
		/// </summary>
		private static string _ConfigurationFileName;
		private static string _Language;

		/// <summary>
		/// The folder last listed; SaveConfigurationFile writes it first and the watcher is built
		/// on it.
		/// </summary>
		private string _Folder = "";
		/// <summary>
		/// Null until StartWithConfigurationFile executes a configuration; timerWatcher_Tick uses
		/// it, so the timer is enabled only after it is set.
		/// </summary>
		private DirectoryWatcher _DirectoryWatcher;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Panel panel1;
		private Nevron.UI.WinForm.Controls.NButton nButtonFolder;
		private Nevron.UI.WinForm.Controls.NButton nButtonAddAction;
		private Nevron.UI.WinForm.Controls.NButton nButtonEditAction;
		private Nevron.UI.WinForm.Controls.NButton nButtonRename;
		private Nevron.UI.WinForm.Controls.NButton nButtonLoad;
		private Nevron.UI.WinForm.Controls.NButton nButtonSave;
		private Nevron.UI.WinForm.Controls.NButton nButtonOptions;
		private System.Windows.Forms.ListView listViewFiles;
		private System.Windows.Forms.ColumnHeader columnHeaderFile;
		private Nevron.UI.WinForm.Controls.NListBox nListBoxActions;
		private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog;
		private System.Windows.Forms.OpenFileDialog openFileDialog;
		private System.Windows.Forms.SaveFileDialog saveFileDialog;
		private System.Windows.Forms.NotifyIcon notifyIcon;
		private System.Windows.Forms.Timer timerWatcher;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FMain));
			this.panel1 = new System.Windows.Forms.Panel();
			this.nButtonFolder = new Nevron.UI.WinForm.Controls.NButton();
			this.nButtonAddAction = new Nevron.UI.WinForm.Controls.NButton();
			this.nButtonEditAction = new Nevron.UI.WinForm.Controls.NButton();
			this.nButtonRename = new Nevron.UI.WinForm.Controls.NButton();
			this.nButtonLoad = new Nevron.UI.WinForm.Controls.NButton();
			this.nButtonSave = new Nevron.UI.WinForm.Controls.NButton();
			this.nButtonOptions = new Nevron.UI.WinForm.Controls.NButton();
			this.listViewFiles = new System.Windows.Forms.ListView();
			this.columnHeaderFile = new System.Windows.Forms.ColumnHeader();
			this.nListBoxActions = new Nevron.UI.WinForm.Controls.NListBox();
			this.folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
			this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
			this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
			this.notifyIcon = new System.Windows.Forms.NotifyIcon(this.components);
			this.timerWatcher = new System.Windows.Forms.Timer(this.components);
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.nButtonFolder);
			this.panel1.Controls.Add(this.nButtonAddAction);
			this.panel1.Controls.Add(this.nButtonEditAction);
			this.panel1.Controls.Add(this.nButtonRename);
			this.panel1.Controls.Add(this.nButtonLoad);
			this.panel1.Controls.Add(this.nButtonSave);
			this.panel1.Controls.Add(this.nButtonOptions);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(784, 40);
			this.panel1.TabIndex = 0;
			// 
			// nButtonFolder
			// 
			this.nButtonFolder.Location = new System.Drawing.Point(8, 9);
			this.nButtonFolder.Name = "nButtonFolder";
			this.nButtonFolder.Size = new System.Drawing.Size(100, 23);
			this.nButtonFolder.TabIndex = 0;
			this.nButtonFolder.Text = "Folder...";
			this.nButtonFolder.Click += new System.EventHandler(this.nButtonFolder_Click);
			// 
			// nButtonAddAction
			// 
			this.nButtonAddAction.Location = new System.Drawing.Point(118, 9);
			this.nButtonAddAction.Name = "nButtonAddAction";
			this.nButtonAddAction.Size = new System.Drawing.Size(100, 23);
			this.nButtonAddAction.TabIndex = 1;
			this.nButtonAddAction.Text = "Add action";
			this.nButtonAddAction.Click += new System.EventHandler(this.nButtonAddAction_Click);
			// 
			// nButtonEditAction
			// 
			this.nButtonEditAction.Location = new System.Drawing.Point(228, 9);
			this.nButtonEditAction.Name = "nButtonEditAction";
			this.nButtonEditAction.Size = new System.Drawing.Size(100, 23);
			this.nButtonEditAction.TabIndex = 2;
			this.nButtonEditAction.Text = "Edit action";
			this.nButtonEditAction.Click += new System.EventHandler(this.nButtonEditAction_Click);
			// 
			// nButtonRename
			// 
			this.nButtonRename.Location = new System.Drawing.Point(338, 9);
			this.nButtonRename.Name = "nButtonRename";
			this.nButtonRename.Size = new System.Drawing.Size(100, 23);
			this.nButtonRename.TabIndex = 3;
			this.nButtonRename.Text = "Rename";
			this.nButtonRename.Click += new System.EventHandler(this.nButtonRename_Click);
			// 
			// nButtonLoad
			// 
			this.nButtonLoad.Location = new System.Drawing.Point(448, 9);
			this.nButtonLoad.Name = "nButtonLoad";
			this.nButtonLoad.Size = new System.Drawing.Size(100, 23);
			this.nButtonLoad.TabIndex = 4;
			this.nButtonLoad.Text = "Load...";
			this.nButtonLoad.Click += new System.EventHandler(this.nButtonLoad_Click);
			// 
			// nButtonSave
			// 
			this.nButtonSave.Location = new System.Drawing.Point(558, 9);
			this.nButtonSave.Name = "nButtonSave";
			this.nButtonSave.Size = new System.Drawing.Size(100, 23);
			this.nButtonSave.TabIndex = 5;
			this.nButtonSave.Text = "Save...";
			this.nButtonSave.Click += new System.EventHandler(this.nButtonSave_Click);
			// 
			// nButtonOptions
			// 
			this.nButtonOptions.Location = new System.Drawing.Point(668, 9);
			this.nButtonOptions.Name = "nButtonOptions";
			this.nButtonOptions.Size = new System.Drawing.Size(100, 23);
			this.nButtonOptions.TabIndex = 6;
			this.nButtonOptions.Text = "Options...";
			this.nButtonOptions.Click += new System.EventHandler(this.nButtonOptions_Click);
			// 
			// listViewFiles
			// 
			this.listViewFiles.CheckBoxes = true;
			this.listViewFiles.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { this.columnHeaderFile });
			this.listViewFiles.Dock = System.Windows.Forms.DockStyle.Fill;
			this.listViewFiles.Location = new System.Drawing.Point(0, 40);
			this.listViewFiles.Name = "listViewFiles";
			this.listViewFiles.Size = new System.Drawing.Size(434, 421);
			this.listViewFiles.TabIndex = 1;
			this.listViewFiles.View = System.Windows.Forms.View.Details;
			// 
			// columnHeaderFile
			// 
			this.columnHeaderFile.Text = "File";
			this.columnHeaderFile.Width = 400;
			// 
			// nListBoxActions
			// 
			this.nListBoxActions.Dock = System.Windows.Forms.DockStyle.Right;
			this.nListBoxActions.ItemHeight = 18;
			this.nListBoxActions.Location = new System.Drawing.Point(434, 40);
			this.nListBoxActions.Name = "nListBoxActions";
			this.nListBoxActions.Size = new System.Drawing.Size(350, 421);
			this.nListBoxActions.TabIndex = 2;
			// 
			// openFileDialog
			// 
			this.openFileDialog.DefaultExt = "cfg";
			// 
			// saveFileDialog
			// 
			this.saveFileDialog.DefaultExt = "cfg";
			// 
			// notifyIcon
			// 
			this.notifyIcon.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.notifyIcon.Text = "InnoRename";
			this.notifyIcon.DoubleClick += new System.EventHandler(this.notifyIcon_DoubleClick);
			// 
			// timerWatcher
			// 
			this.timerWatcher.Interval = 1000;
			this.timerWatcher.Tick += new System.EventHandler(this.timerWatcher_Tick);
			// 
			// FMain
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(784, 461);
			this.Controls.Add(this.listViewFiles);
			this.Controls.Add(this.nListBoxActions);
			this.Controls.Add(this.panel1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "FMain";
			this.Text = "InnoRename";
			this.Load += new System.EventHandler(this.FMain_Load);
			this.Resize += new System.EventHandler(this.FMain_Resize);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		public FMain()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			SetCultureDependencies(resourceManager, BaseAction._Culture);
		}

		/// <summary>
		/// Reads the Configuration file: the language on its first line, then the five settings.
		/// The language's culture and the resources go to every part that shows captions.
		/// </summary>
		public static void ReadConfiguration(string ConfigurationFileName)
		{
			// The file needs at least six lines; a shorter one throws IndexOutOfRangeException
			// below.
			string[] Lines = File.ReadAllLines(ConfigurationFileName);
			_ConfigurationFileName = ConfigurationFileName;
			_Language = Lines[0];
			// Convert.ToBoolean accepts "True" or "False" in any case; other text throws
			// FormatException.
			StartWithWindows = Convert.ToBoolean(Lines[1]);
			MinimizeToTray = Convert.ToBoolean(Lines[2]);
			StartConfigurationFile = Lines[3];
			ExecuteConfigFileAtStartup = Convert.ToBoolean(Lines[4]);
			RenameExistingFile = Convert.ToBoolean(Lines[5]);

			CultureInfo Culture = new CultureInfo(_Language);
			resourceManager = InnoRename.Properties.Resources.ResourceManager;
			// BaseAction and FOptions hold the same manager and culture in static fields, so this
			// must run before any action or options window builds captions.
			BaseAction._ResourceManager = FOptions._ResourceManager = resourceManager;
			BaseAction._Culture = FOptions._Culture = Culture;
			Thread.CurrentThread.CurrentUICulture = Culture;
		}

		/// <summary>
		/// Writes the five settings back, the language kept as read.
		/// </summary>
		internal static void WriteConfiguration()
		{
			// Lines go out in the order ReadConfiguration reads them, and bool.ToString gives
			// "True"/"False", which Convert.ToBoolean reads back.
			File.WriteAllLines(_ConfigurationFileName, new string[] { _Language, StartWithWindows.ToString(), MinimizeToTray.ToString(), StartConfigurationFile, ExecuteConfigFileAtStartup.ToString(), RenameExistingFile.ToString() });
		}

		/// <summary>
		/// Lists every file of the folder and of its sub-folders, all checked.
		/// </summary>
		internal void ListFolder(string Folder)
		{
			ArrayList Files = new ArrayList();
			Global.GlobalApp.SearchAllFiles(Folder, ref Files, true);
			// Set only after the search returns, so a folder that throws leaves the previous
			// folder and list in place.
			_Folder = Folder;
			listViewFiles.Items.Clear();
			foreach (string FileName in Files)
			{
				ListViewItem item = listViewFiles.Items.Add(Path.GetFileName(FileName));
				// RenameFiles reads the current path from Tag; Text shows only the name.
				item.Tag = FileName;
				item.Checked = true;
			}
		}

		internal void AddAction(BaseAction Action)
		{
			NListBoxItem item = new NListBoxItem();
			item.Text = Action.DisplaySerializeAttributes();
			item.Tag = Action;
			nListBoxActions.Items.Add(item);
		}

		/// <summary>
		/// Renames every checked file through the actions, in list order.
		/// </summary>
		internal void RenameFiles()
		{
			// Init runs on every action before any file is renamed, and DeInit runs after all
			// files.
			foreach (NListBoxItem item in nListBoxActions.Items)
				((BaseAction)item.Tag).Init();

			foreach (ListViewItem item in listViewFiles.CheckedItems)
			{
				string NewFileName = RenameFile((string)item.Tag);
				if (NewFileName != null)
				{
					// Storing the new path keeps the row in step with the disk, so a later run
					// starts from the renamed file.
					item.Tag = NewFileName;
					item.Text = Path.GetFileName(NewFileName);
				}
			}

			foreach (NListBoxItem item in nListBoxActions.Items)
				((BaseAction)item.Tag).DeInit();
		}

		/// <summary>
		/// Gives the file's new full path, or null when the file stays as it is: an action
		/// refused it, its name did not change, or a file of the new name exists and
		/// RenameExistingFile is off.
		/// </summary>
		private string RenameFile(string FullPathFileName)
		{
			// Name passes through every action by ref, so each action sees the name the one before
			// it left.
			string Name = Path.GetFileName(FullPathFileName);
			foreach (NListBoxItem item in nListBoxActions.Items)
			{
				BaseAction Action = (BaseAction)item.Tag;
				// Every action gets the file's original full path, not the partly renamed name.
				Action.SetFullPathFileName(FullPathFileName);
				// An action that returns false stops the chain, and the file keeps its name.
				if (!Action.Execute(ref Name))
					return null;
			}

			string Folder = Path.GetDirectoryName(FullPathFileName);
			string NewFileName = Path.Combine(Folder, Name);
			if (NewFileName == FullPathFileName)
				return null;
			// Example: Name "song.mp3" when song.mp3 exists gives "song 1.mp3", then "song 2.mp3",
			// each built from Name and not from the previous try.
			for (int Number = 1; File.Exists(NewFileName); Number++)
			{
				if (!RenameExistingFile)
				{
					Global.GlobalApp.Log(FullPathFileName + " -> " + NewFileName + ": a file of that name exists.");
					return null;
				}
				NewFileName = Path.Combine(Folder, Path.GetFileNameWithoutExtension(Name) + " " + Number + Path.GetExtension(Name));
			}
			File.Move(FullPathFileName, NewFileName);
			return NewFileName;
		}

		/// <summary>
		/// The folder on the first line, then one line per action.
		/// </summary>
		internal void SaveConfigurationFile(string FileName)
		{
			ArrayList Lines = new ArrayList();
			Lines.Add(_Folder);
			foreach (NListBoxItem item in nListBoxActions.Items)
				Lines.Add(((BaseAction)item.Tag).SerializeAttributes());
			File.WriteAllLines(FileName, (string[])Lines.ToArray(typeof(string)));
		}

		internal void LoadConfigurationFile(string FileName)
		{
			string[] Lines = File.ReadAllLines(FileName);
			// The folder is listed before the actions are cleared, so a folder that throws leaves
			// the old actions.
			ListFolder(Lines[0]);
			nListBoxActions.Items.Clear();
			for (int i = 1; i < Lines.Length; i++)
			{
				string Attributes = Lines[i];
				// With a null assembly name, Activator searches the executing assembly, so the
				// text before the first ";" must be a full type name in this exe; a line without
				// ";" makes Substring throw ArgumentOutOfRangeException.
				BaseAction Action = (BaseAction)Activator.CreateInstance(null, Attributes.Substring(0, Attributes.IndexOf(";"))).Unwrap();
				Action.SetCultureDependencies(resourceManager, BaseAction._Culture);
				// The whole line, type name included, is handed to the action.
				Action.UnSerializeAttributes(ref Attributes);
				AddAction(Action);
			}
		}

		/// <summary>
		/// Loads the start configuration file; when it is to be executed, renames its files and
		/// watches its folder for new ones.
		/// </summary>
		internal void StartWithConfigurationFile()
		{
			if (!File.Exists(StartConfigurationFile))
				return;
			LoadConfigurationFile(StartConfigurationFile);
			if (ExecuteConfigFileAtStartup)
			{
				RenameFiles();
				// The watcher is created only after the first run, so it plays no part in that
				// run's renames.
				_DirectoryWatcher = new DirectoryWatcher(_Folder);
				timerWatcher.Enabled = true;
			}
		}

		/// <summary>
		/// Renames the files that the watcher found, with the actions of the run that goes on.
		/// The watcher is paused only when there is work, as resuming it restarts its interval.
		/// </summary>
		internal void timerWatcher_Tick(object sender, EventArgs e)
		{
			object[] NewFiles;
			// Only the copy and each Remove happen under the lock, so the list is not held during
			// the renames.
			lock (_DirectoryWatcher.NewFileList)
			{
				NewFiles = _DirectoryWatcher.NewFileList.ToArray();
			}
			if (NewFiles.Length == 0)
				return;
			_DirectoryWatcher.DirectoryWatcherPause();
			foreach (string FileName in NewFiles)
			{
				// When RenameFile gives null (refused, unchanged or name taken), the original path
				// is reported instead.
				_DirectoryWatcher.UpdateNewFileRenamed(RenameFile(FileName) ?? FileName);
				lock (_DirectoryWatcher.NewFileList)
				{
					// Removed by its original path, which is the entry taken in the snapshot.
					_DirectoryWatcher.NewFileList.Remove(FileName);
				}
			}
			_DirectoryWatcher.DirectoryWatcherResume();
		}

		private void FMain_Load(object sender, EventArgs e)
		{
			StartWithConfigurationFile();
		}

		private void nButtonFolder_Click(object sender, EventArgs e)
		{
			if (folderBrowserDialog.ShowDialog(this) == DialogResult.OK)
				ListFolder(folderBrowserDialog.SelectedPath);
		}

		private void nButtonAddAction_Click(object sender, EventArgs e)
		{
			FEditAction EditAction = new FEditAction();
			EditAction.SetCultureDependencies(resourceManager, BaseAction._Culture);
			// OK with no action selected adds nothing.
			if (EditAction.ShowDialog(this) == DialogResult.OK && EditAction.actionSelected != null)
				AddAction(EditAction.actionSelected);
		}

		private void nButtonEditAction_Click(object sender, EventArgs e)
		{
			NListBoxItem item = (NListBoxItem)nListBoxActions.SelectedItem;
			if (item == null)
				return;
			FEditAction EditAction = new FEditAction();
			EditAction.SetCultureDependencies(resourceManager, BaseAction._Culture);
			EditAction.Assign((BaseAction)item.Tag);
			if (EditAction.ShowDialog(this) == DialogResult.OK && EditAction.actionSelected != null)
			{
				// The row takes whatever object the window returns, and its text is rebuilt from
				// that object.
				item.Tag = EditAction.actionSelected;
				item.Text = EditAction.actionSelected.DisplaySerializeAttributes();
			}
		}

		private void nButtonRename_Click(object sender, EventArgs e)
		{
			RenameFiles();
		}

		private void nButtonLoad_Click(object sender, EventArgs e)
		{
			if (openFileDialog.ShowDialog(this) == DialogResult.OK)
				LoadConfigurationFile(openFileDialog.FileName);
		}

		private void nButtonSave_Click(object sender, EventArgs e)
		{
			if (saveFileDialog.ShowDialog(this) == DialogResult.OK)
				SaveConfigurationFile(saveFileDialog.FileName);
		}

		/// <summary>
		/// Both buttons of FOptions close it with Cancel, and its OK has already copied the
		/// settings here, so they are written whichever button closed it.
		/// </summary>
		private void nButtonOptions_Click(object sender, EventArgs e)
		{
			FOptions Options = new FOptions();
			Options.ShowDialog(this);
			WriteConfiguration();
		}

		private void FMain_Resize(object sender, EventArgs e)
		{
			// Only with MinimizeToTray set; the window hides and the tray icon takes its place
			// until it is double-clicked.
			if (MinimizeToTray && WindowState == FormWindowState.Minimized)
			{
				Hide();
				notifyIcon.Visible = true;
			}
		}

		private void notifyIcon_DoubleClick(object sender, EventArgs e)
		{
			notifyIcon.Visible = false;
			Show();
			WindowState = FormWindowState.Normal;
		}

		public void SetCultureDependencies(ResourceManager rm, CultureInfo cult)
		{
			this.Text = rm.GetString("txtIDFMain", cult);
			this.nButtonFolder.Text = rm.GetString("txtIDFormMain.nButtonFolder", cult);
			this.nButtonAddAction.Text = rm.GetString("txtIDFormMain.nButtonAddAction", cult);
			this.nButtonEditAction.Text = rm.GetString("txtIDFormMain.nButtonEditAction", cult);
			this.nButtonRename.Text = rm.GetString("txtIDFormMain.nButtonRename", cult);
			this.nButtonLoad.Text = rm.GetString("txtIDFormMain.nButtonLoad", cult);
			this.nButtonSave.Text = rm.GetString("txtIDFormMain.nButtonSave", cult);
			this.nButtonOptions.Text = rm.GetString("txtIDFormMain.nButtonOptions", cult);
			this.columnHeaderFile.Text = rm.GetString("txtIDFormMain.columnHeaderFile", cult);
			// Filter pairs are "caption|pattern": a "(*.cfg)" entry and an all-files entry, shared
			// by both dialogs.
			this.openFileDialog.Filter = this.saveFileDialog.Filter = rm.GetString("txtIDDialog_Msg_13", cult) + " (*.cfg)|*.cfg|" + rm.GetString("txtIDDialog_Msg_14", cult) + " (*.*)|*.*";
		}
	}
}
