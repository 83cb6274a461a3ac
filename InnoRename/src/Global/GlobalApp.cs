using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using Nevron.UI.WinForm;

namespace Global
{
	/// <summary>
	/// Helpers shared by the actions and the windows.
	/// </summary>
	public static class GlobalApp
	{
		/// <summary>
		/// Removes the characters that Windows forbids in a file name.
		/// </summary>
		public static void CheckFileNameValidity(ref string Name)
		{
			foreach (char forbidden in "\\/:*?\"<>|")
				Name = Name.Replace(forbidden.ToString(), "");
		}

		/// <summary>
		/// Appends a dated line to InnoRename.log beside the exe.
		/// </summary>
		public static void Log(string Text)
		{
			File.AppendAllText(Path.Combine(Application.StartupPath, "InnoRename.log"), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + Text + Environment.NewLine);
		}

		/// <summary>
		/// Shows a modal message; "&lt;br/&gt;" in the text is a line break.
		/// </summary>
		public static void ShowDialog(string Title, string Text, NSystemImages Image)
		{
			MessageBox.Show(Text.Replace("<br/>", Environment.NewLine), Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

		/// <summary>
		/// The text that names an error code at the end of a message. It holds no braces, as it
		/// becomes part of a string.Format format.
		/// </summary>
		public static string ErrorCode(int Code)
		{
			return " (Error " + Code + ")";
		}

		/// <summary>
		/// Adds the full path of every file of Directory, and of its sub-folders when Recursive.
		/// </summary>
		public static void SearchAllFiles(string DirectoryPath, ref ArrayList Files, bool Recursive)
		{
			Files.AddRange(Directory.GetFiles(DirectoryPath));
			if (Recursive)
			{
				foreach (string SubDirectory in Directory.GetDirectories(DirectoryPath))
					SearchAllFiles(SubDirectory, ref Files, true);
			}
		}
	}
}
