/*
 * Drives the main window without showing it: NewWindow lists a folder and adds an upper-case
 * action, then the tests call RenameFiles, the configuration file methods and the startup path
 * directly. The settings are static on FMain, so the constructor first rereads an English
 * configuration and tests that need other values set them themselves.
 */
using System.IO;
using System.Threading;
using Actions;
using Xunit;
using static InnoRename.Tests.Helpers;

namespace InnoRename.Tests
{
	public class FMainTests
	{
		public FMainTests()
		{
			ReadConfiguration("en");
		}

		private static FMain NewWindow(string folder)
		{
			FMain window = new FMain();
			window.ListFolder(folder);
			ActionChangeCase upper = NewAction<ActionChangeCase>();
			upper.propCase = ActionChangeCase.CaseType.Upper;
			window.AddAction(upper);
			return window;
		}

		[Fact]
		public void RenameMovesEachCheckedFileToItsNewName()
		{
			string folder = NewFolder();
			Directory.CreateDirectory(Path.Combine(folder, "sub"));
			File.WriteAllText(Path.Combine(folder, "a.txt"), "a");
			File.WriteAllText(Path.Combine(folder, "sub", "b.txt"), "b");
			// The file in the subfolder is renamed in place too, and each file keeps its content.
			NewWindow(folder).RenameFiles();
			Assert.Equal("a", File.ReadAllText(Path.Combine(folder, "A.TXT")));
			Assert.Equal("b", File.ReadAllText(Path.Combine(folder, "sub", "B.TXT")));
			Assert.False(File.Exists(Path.Combine(folder, "a.txt")));
		}

		[Fact]
		public void RenameOntoAnExistingFileNumbersItOrLeavesIt()
		{
			string folder = NewFolder();
			File.WriteAllText(Path.Combine(folder, "A.TXT"), "old");
			File.WriteAllText(Path.Combine(folder, "a.txt"), "new");
			// With RenameExistingFile false the rename onto an existing 'A.TXT' is left undone;
			// with true the moved file gets ' 1' before its extension and the old one is
			// untouched.
			FMain.RenameExistingFile = false;
			NewWindow(folder).RenameFiles();
			Assert.Equal("new", File.ReadAllText(Path.Combine(folder, "a.txt")));

			FMain.RenameExistingFile = true;
			NewWindow(folder).RenameFiles();
			Assert.Equal("old", File.ReadAllText(Path.Combine(folder, "A.TXT")));
			Assert.Equal("new", File.ReadAllText(Path.Combine(folder, "A 1.TXT")));
		}

		[Fact]
		public void AConfigurationFileSavedLoadsBackTheSame()
		{
			string folder = NewFolder();
			string saved = Path.Combine(folder, "saved.cfg"), again = Path.Combine(folder, "again.cfg");
			FMain window = NewWindow(folder);
			ActionInsert counter = NewAction<ActionInsert>();
			counter.propInsert = ActionInsert.InsertType.Counter;
			window.AddAction(counter);
			window.SaveConfigurationFile(saved);

			FMain loaded = new FMain();
			loaded.LoadConfigurationFile(saved);
			loaded.SaveConfigurationFile(again);
			// The saved file has the folder first and three lines in all, and loading then saving
			// it again must give the same text.
			Assert.Equal(folder, File.ReadAllLines(saved)[0]);
			Assert.Equal(3, File.ReadAllLines(saved).Length);
			Assert.Equal(File.ReadAllText(saved), File.ReadAllText(again));
		}

		[Fact]
		public void TheSettingsAreWrittenToConfigurationAndReadBack()
		{
			string configuration = ReadConfiguration("fr");
			FMain.MinimizeToTray = true;
			FMain.StartConfigurationFile = "/some/start.cfg";
			FMain.WriteConfiguration();
			// The values are changed in memory after writing, so the checks below pass only if
			// they come back from the file.
			FMain.MinimizeToTray = false;
			FMain.StartConfigurationFile = "";

			FMain.ReadConfiguration(configuration);
			Assert.True(FMain.MinimizeToTray);
			Assert.Equal("/some/start.cfg", FMain.StartConfigurationFile);
			Assert.False(FMain.RenameExistingFile);
			Assert.Equal("fr", File.ReadAllLines(configuration)[0]);
		}

		[Fact]
		public void AtStartTheConfigurationFileRunsAndAFileDroppedInItsFolderIsRenamed()
		{
			string folder = NewFolder();
			File.WriteAllText(Path.Combine(folder, "a.txt"), "a");
			FMain.StartConfigurationFile = Path.Combine(NewFolder(), "start.cfg");
			NewWindow(folder).SaveConfigurationFile(FMain.StartConfigurationFile);
			FMain.ExecuteConfigFileAtStartup = true;

			FMain window = new FMain();
			window.StartWithConfigurationFile();
			Assert.True(File.Exists(Path.Combine(folder, "A.TXT")));

			File.WriteAllText(Path.Combine(folder, "new.txt"), "new");
			// The tick handler is called directly, up to 20 times half a second apart, so the new
			// file has about ten seconds to be renamed.
			for (int i = 0; i < 20 && !File.Exists(Path.Combine(folder, "NEW.TXT")); i++)
			{
				Thread.Sleep(500);
				window.timerWatcher_Tick(null, null);
			}
			Assert.True(File.Exists(Path.Combine(folder, "NEW.TXT")));
		}
	}
}
