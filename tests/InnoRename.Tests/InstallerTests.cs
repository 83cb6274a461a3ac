/*
 * Runs the installer class in process with a language code and target folder, then checks the
 * Configuration file it edits there and the state it saves.
 */
using System.Collections;
using System.Configuration.Install;
using System.IO;
using Installer_Class;
using Xunit;
using static InnoRename.Tests.Helpers;

namespace InnoRename.Tests
{
	public class InstallerTests
	{
		private static string Install(string language, string folder)
		{
			Installer_InnoRename installer = new Installer_InnoRename();
			installer.Context = new InstallContext();
			installer.Context.Parameters["TargetLanguage"] = language;
			installer.Context.Parameters["TargetDir"] = folder;
			Hashtable savedState = new Hashtable();
			installer.Install(savedState);
			Assert.Equal(language, savedState["TargetLanguage"]);
			Assert.Equal(folder, savedState["TargetDir"]);
			return Path.Combine(folder, "Configuration");
		}

		[Fact]
		public void TheLanguageIsSetOnTheFirstLineOfConfiguration()
		{
			string folder = NewFolder();
			// A copy of the Configuration beside the tests is the start; code '2' must put 'fr' on
			// its first line, leave every other line as it was, and '3' then puts 'en'.
			File.Copy("Configuration", Path.Combine(folder, "Configuration"));

			string[] lines = File.ReadAllLines(Install("2", folder));
			Assert.Equal("fr", lines[0]);
			lines[0] = File.ReadAllLines("Configuration")[0];
			Assert.Equal(File.ReadAllLines("Configuration"), lines);

			Assert.Equal("en", File.ReadAllLines(Install("3", folder))[0]);
		}

		[Fact]
		public void AFolderWithoutConfigurationIsLeftAsItIs()
		{
			string folder = NewFolder();
			Assert.False(File.Exists(Install("2", folder)));
		}
	}
}
