using System;
using System.IO;
using System.Windows.Forms;

namespace InnoRename
{
	static class Program
	{
		/// <summary>
		/// Reads the Configuration file beside the exe, then runs the main window.
		/// </summary>
		[STAThread]
		static void Main()
		{
			FMain.ReadConfiguration(Path.Combine(Application.StartupPath, "Configuration"));
			Application.EnableVisualStyles();
			Application.Run(new FMain());
		}
	}
}
