/*
 * Shared setup for the tests: temp folders, the program's language settings, actions bound to that
 * language, running an action and checking its round trip. Tests run one at a time because they
 * share FMain's static settings and the dictionary beside the program.
 */
using System;
using System.IO;
using Actions;
using InnoRename;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace InnoRename.Tests
{
	static class Helpers
	{
		public static string NewFolder()
		{
			// Each call makes a fresh folder named by a GUID under the temp path; the folders are
			// not removed.
			string folder = Path.Combine(Path.GetTempPath(), "InnoRename.Tests", Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(folder);
			return folder;
		}

		/// <summary>Starts the program's settings from a Configuration file of this language, as Main does.</summary>
		public static string ReadConfiguration(string language)
		{
			string configuration = Path.Combine(NewFolder(), "Configuration");
			File.WriteAllLines(configuration, new[] { language, "False", "False", "", "False", "False" });
			FMain.ReadConfiguration(configuration);
			return configuration;
		}

		public static T NewAction<T>() where T : BaseAction, new()
		{
			T action = new T();
			// The action takes the resource manager and culture held in BaseAction's static
			// fields, so it follows the language last read.
			action.SetCultureDependencies(BaseAction._ResourceManager, BaseAction._Culture);
			return action;
		}

		/// <summary>SerializeAttributes, a new instance, UnSerializeAttributes, then the same text again.</summary>
		public static void AssertRoundTrip(BaseAction action)
		{
			string text = action.SerializeAttributes();
			BaseAction copy = (BaseAction)Activator.CreateInstance(action.GetType());
			string attributes = text;
			Assert.True(copy.UnSerializeAttributes(ref attributes));
			Assert.Equal(text, copy.SerializeAttributes());
		}

		public static string Run(BaseAction action, string name)
		{
			Assert.True(action.Execute(ref name));
			return name;
		}
	}
}
