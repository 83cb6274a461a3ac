/*
 * Exercises each rename action through the shared helpers: a test builds an action with NewAction,
 * sets its prop fields, runs it on a sample name with Run and often checks with AssertRoundTrip
 * that its settings read back the same. The constructor rereads an English configuration, and
 * since xUnit builds a new instance for each test, every test starts with English names, the
 * French one included. Some tests touch real files: an MP3 built byte by byte in a temp folder, a
 * JPEG under data, and the cleaning dictionary beside the program, which one test moves away and
 * puts back.
 */
using System.ComponentModel;
using System.IO;
using System.Linq;
using Actions;
using Xunit;
using static InnoRename.Tests.Helpers;

namespace InnoRename.Tests
{
	public class ActionsTests
	{
		public ActionsTests()
		{
			ReadConfiguration("en");
		}

		[Fact]
		public void ChangeCaseUpperCasesTheName()
		{
			ActionChangeCase action = NewAction<ActionChangeCase>();
			action.propCase = ActionChangeCase.CaseType.Upper;
			// Upper case reaches the extension too, so the dot and 'TXT' are part of the result.
			Assert.Equal("MY FILE.TXT", Run(action, "my file.txt"));
			AssertRoundTrip(action);
		}

		[Fact]
		public void ChangeCaseRulesWorkOnWordsAndLetters()
		{
			ActionChangeCase action = NewAction<ActionChangeCase>();
			action.propCase = ActionChangeCase.CaseType.WordFirstLetterUpper;
			Assert.Equal("My File.Txt", Run(action, "my file.txt"));
			// CoWbOy turns 'ab c' into 'Ab c', and Invert swaps the case of each letter while the
			// digit stays.
			action.propCase = ActionChangeCase.CaseType.CoWbOy;
			Assert.Equal("Ab c", Run(action, "ab c"));
			action.propCase = ActionChangeCase.CaseType.Invert;
			Assert.Equal("aBc1", Run(action, "AbC1"));
		}

		[Fact]
		public void InsertCounterStopsAtItsEnd()
		{
			ActionInsert action = NewAction<ActionInsert>();
			action.propInsert = ActionInsert.InsertType.Counter;
			action.propInsertCounterStep = 40;
			// Init runs before the first of five runs; with the default start and end and a step
			// of 40 the counter gives 0, 40, 80, then stays at 100 instead of passing it.
			action.Init();
			Assert.Equal(new[] { "0a", "40a", "80a", "100a", "100a" }, Enumerable.Range(0, 5).Select(i => Run(action, "a")).ToArray());
			AssertRoundTrip(action);
			// A five-digit end is checked as well, so its serialized text must read back to the
			// same value.
			action.propInsertCounterEnd = 40000;
			AssertRoundTrip(action);
		}

		[Fact]
		public void InsertDateTimeGivesTheAfternoonHourOnTheTwentyFourHourClock()
		{
			ActionInsert action = NewAction<ActionInsert>();
			action.propInsert = ActionInsert.InsertType.DateTime;
			// 16:32 must come out as '16h32m', and the inserted text goes before the name by
			// default.
			action.propInsertDateTime = new System.DateTime(2000, 8, 17, 16, 32, 32);
			Assert.Equal("16h32ma", Run(action, "a"));
		}

		[Fact]
		public void InsertAtACustomPositionPastTheEndAppends()
		{
			ActionInsert action = NewAction<ActionInsert>();
			action.propInsertString = "X";
			action.propInsertPositionType = ActionInsert.InsertPositionType.CustomPosition;
			action.propInsertPositionIndex = 2;
			Assert.Equal("abXcd", Run(action, "abcd"));
			// An index past the end of 'abcd' appends instead of failing.
			action.propInsertPositionIndex = 10;
			Assert.Equal("abcdX", Run(action, "abcd"));
			AssertRoundTrip(action);
			// Values holding ';', the text '%3B' and ';' as a character code must all read back
			// unchanged, so a separator inside a value must not split or merge fields.
			action.propInsertString = "a;b%3B";
			action.propInsertExtension = "c;d";
			action.propInsertCharASCIICode = (byte)';';
			AssertRoundTrip(action);
		}

		[Fact]
		public void DeleteWorksInAPatternRangeAndByOccurrence()
		{
			ActionDelete action = NewAction<ActionDelete>();
			action.propDelete = ActionDelete.DeleteType.String;
			action.propDeleteString = "a";
			action.propDeletePositionType = ActionDelete.DeletePositionType.AfterFirstPattern;
			action.propDeletePositionPatternStart = "-";
			// Only the 'a's after the first '-' go: 'banana-banana' becomes 'banana-bnn'.
			Assert.Equal("banana-bnn", Run(action, "banana-banana"));
			AssertRoundTrip(action);

			action.propDeletePositionType = ActionDelete.DeletePositionType.Everywhere;
			// LastOccurence removes just the last 'a'; nFirstOccurence with 2 removes the first
			// two, so 'banana' gives 'bnna'.
			action.propDeleteOccurenceType = ActionDelete.DeleteOccurenceType.LastOccurence;
			Assert.Equal("banan", Run(action, "banana"));
			action.propDeleteOccurenceType = ActionDelete.DeleteOccurenceType.nFirstOccurence;
			action.propDeleteOccurenceNumber = 2;
			Assert.Equal("bnna", Run(action, "banana"));
			AssertRoundTrip(action);
			action.propDeleteString = "a;b";
			action.propDeleteCharASCIICode = (byte)';';
			action.propDeletePositionIndexEnd = 40000;
			AssertRoundTrip(action);
		}

		[Fact]
		public void DeleteStopsBeforeItsPatternAndLeavesANameWithoutIt()
		{
			ActionDelete action = NewAction<ActionDelete>();
			action.propDelete = ActionDelete.DeleteType.String;
			action.propDeleteString = "a";
			action.propDeletePositionType = ActionDelete.DeletePositionType.AfterFirstPattern;
			// With no start pattern set, AfterFirstPattern treats the whole name as its range and
			// deletes every 'a'.
			Assert.Equal("bnn", Run(action, "banana"));
			action.propDeletePositionPatternStart = "-";
			// A start pattern the name lacks leaves it whole, as does a missing end pattern below;
			// an empty name stays empty.
			Assert.Equal("banana", Run(action, "banana"));
			action.propDeletePositionType = ActionDelete.DeletePositionType.BeforeFistPattern;
			action.propDeletePositionPatternEnd = "-";
			Assert.Equal("banana", Run(action, "banana"));
			Assert.Equal("", Run(action, ""));

			// Spaces go only before the first ' -', so those around the dash stay: 'a b - c' gives
			// 'ab - c'.
			action.propDelete = ActionDelete.DeleteType.Spaces;
			action.propDeletePositionPatternEnd = " -";
			Assert.Equal("ab - c", Run(action, "a b - c"));
		}

		[Fact]
		public void DeleteSpecialCharactersKeepsTheChosenCharacters()
		{
			ActionDelete action = NewAction<ActionDelete>();
			action.propDelete = ActionDelete.DeleteType.SpecialCharacters;
			// The option is set by its English display text; 'File-name 2^x.txt' loses the dash,
			// the space, the '2', the '^' and the dot.
			action.propDeleteSpecialCharacters = "Keep only letters";
			Assert.Equal("Filenamextxt", Run(action, "File-name 2^x.txt"));
			action.propDeleteSpecialCharacters = "Keep numbers and letters";
			Assert.Equal("Filename2xtxt", Run(action, "File-name 2^x.txt"));
			// The widest option keeps the dash but still drops the space, '^' and the dot.
			action.propDeleteSpecialCharacters = "Keep numbers, letters and '*', '-', '+', '$', '&', '#', ','";
			Assert.Equal("File-name2xtxt", Run(action, "File-name 2^x.txt"));
		}

		[Fact]
		public void DeleteExtension()
		{
			ActionDelete action = NewAction<ActionDelete>();
			action.propDelete = ActionDelete.DeleteType.Extension;
			// Only the last extension goes, so 'my.file' keeps its inner dot.
			Assert.Equal("my.file", Run(action, "my.file.txt"));
		}

		[Fact]
		public void CleanWithDefaultsUsesTheShippedDictionary()
		{
			ActionClean action = NewAction<ActionClean>();
			action.Init();
			// With the dictionary the dots turn into spaces, and the bracketed part, the year, the
			// tags and the extension are all dropped.
			Assert.Equal("The Big Movie", Run(action, "The.Big.Movie.(Director's cut).2003.DVDRip.XviD.avi"));
			AssertRoundTrip(action);
		}

		[Fact]
		public void CleanWithoutTheDictionaryKeepsTheWords()
		{
			// The dictionary is moved away rather than deleted and is moved back in finally, so
			// later tests still find it; this relies on tests running one at a time.
			string dictionary = Path.Combine(System.Windows.Forms.Application.StartupPath, "Dictionnary.txt");
			File.Move(dictionary, dictionary + ".away");
			try
			{
				ActionClean action = NewAction<ActionClean>();
				action.Init();
				// Without the file Init still succeeds and 'DVDRip' stays, while the dots still
				// become spaces.
				Assert.Equal("The Movie DVDRip", Run(action, "The.Movie.DVDRip"));
			}
			finally
			{
				File.Move(dictionary + ".away", dictionary);
			}
		}

		[Fact]
		public void RenameFromFileGivesTheNamesInOrderThenFalse()
		{
			string names = Path.Combine(NewFolder(), "names;1.txt");
			// The blank line is skipped and the spaces around ' second.txt ' are trimmed; the ';'
			// in the file name tests the path in the round trip.
			File.WriteAllLines(names, new[] { "first.txt", "", " second.txt " });
			ActionRenameFromFile action = NewAction<ActionRenameFromFile>();
			action.propRenameFromFileExternalFileName = names;
			action.Init();
			Assert.Equal("first.txt", Run(action, "a"));
			Assert.Equal("second.txt", Run(action, "b"));
			string name = "c";
			// Once the list is used up Execute returns false; Run is not used because it asserts
			// true.
			Assert.False(action.Execute(ref name));
			AssertRoundTrip(action);
		}

		[Fact]
		public void InsertFromMP3TagReadsTheTagAndTheFrame()
		{
			// One second of silent MPEG-1 Layer III frames at 128 kbit/s and 44100 Hz, then a tag.
			string mp3 = Path.Combine(NewFolder(), "song.mp3");
			// A 128 kbit/s, 44100 Hz frame without padding is 144 × 128000 / 44100 = 417 bytes
			// once rounded down; the rest of each frame stays zero.
			byte[] frame = new byte[417];
			frame[0] = 0xFF; frame[1] = 0xFB; frame[2] = 0x90;
			using (FileStream stream = File.Create(mp3))
				for (int i = 0; i < 40; i++)
					stream.Write(frame, 0, frame.Length);
			using (TagLib.File file = TagLib.File.Create(mp3))
			{
				file.Tag.Performers = new[] { "Some Artist" };
				file.Save();
			}

			ActionInsertFromMP3Tag action = NewAction<ActionInsertFromMP3Tag>();
			// The tags are read from the path set here, not from the name given to Execute.
			action.SetFullPathFileName(mp3);
			action.propInsertFromMP3Tag = ActionInsertFromMP3Tag.MP3TagType.Artist;
			// The artist goes before the name, and the bit rate comes out as the bare number 128.
			Assert.Equal("Some Artist - song.mp3", Run(action, " - song.mp3"));
			action.propInsertFromMP3Tag = ActionInsertFromMP3Tag.MP3TagType.BitRate;
			Assert.Equal("128 song.mp3", Run(action, " song.mp3"));
			AssertRoundTrip(action);
		}

		[Fact]
		public void InsertFromPictureEXIFTagReadsTheNamedTag()
		{
			ActionInsertFromPictureEXIFTag action = NewAction<ActionInsertFromPictureEXIFTag>();
			action.SetFullPathFileName(Path.Combine("data", "exif.jpg"));
			// Tags are chosen by display name; 'DTOrig' gives '20200102 030405', here put at the
			// end.
			action.propInsertPictureEXIFTagType = "Equip Model";
			Assert.Equal("TestCam.jpg", Run(action, ".jpg"));
			action.propInsertPictureEXIFTagType = "DTOrig";
			action.propInsertPositionType = ActionInsert.InsertPositionType.End;
			Assert.Equal("a 20200102 030405", Run(action, "a "));
			action.propInsertPictureEXIFTagType = "Gps Latitude";
			// A tag the picture lacks inserts nothing, yet Execute still returns true.
			Assert.Equal("a ", Run(action, "a "));
			AssertRoundTrip(action);
		}

		[Fact]
		public void TheEXIFExtractorTellsAFileThatIsNoPictureFromAMissingOne()
		{
			string text = Path.Combine(NewFolder(), "text.jpg");
			File.WriteAllText(text, "no picture");
			// Both cases throw; only the static ErrorImageFormat flag tells them apart, so it must
			// be read right after the constructor.
			Assert.ThrowsAny<System.Exception>(() => new Fennovia.EXIF.EXIFextractor(text, "", ""));
			Assert.True(Fennovia.EXIF.EXIFextractor.ErrorImageFormat);
			Assert.ThrowsAny<System.Exception>(() => new Fennovia.EXIF.EXIFextractor(text + ".missing", "", ""));
			Assert.False(Fennovia.EXIF.EXIFextractor.ErrorImageFormat);
		}

		[Fact]
		public void UnSerializeRefusesATextWithoutClassName()
		{
			string attributes = "Upper";
			// Without the class name at the front the text is refused, even when a value sits
			// between separators.
			Assert.False(new ActionChangeCase().UnSerializeAttributes(ref attributes));
			attributes = ";Upper;";
			Assert.False(new ActionChangeCase().UnSerializeAttributes(ref attributes));
		}

		[Fact]
		public void TheGridShowsOnlyTheFieldsOfTheInsertType()
		{
			ActionInsert action = NewAction<ActionInsert>();
			action.propInsert = ActionInsert.InsertType.Counter;
			// The type converter filters the grid on propInsert: Counter shows the position fields
			// and four counter fields, in this order.
			string[] names = TypeDescriptor.GetConverter(action).GetProperties(action).Cast<PropertyDescriptor>().Select(p => p.Name).ToArray();
			Assert.Equal(new[] { "propDisplayName", "propInsert", "propInsertPositionType", "propInsertPositionIndex", "propInsertCounterStart", "propInsertCounterEnd", "propInsertCounterStep", "propInsertCounterFormat" }, names);

			// For Extension no position fields remain.
			action.propInsert = ActionInsert.InsertType.Extension;
			names = TypeDescriptor.GetConverter(action).GetProperties(action).Cast<PropertyDescriptor>().Select(p => p.Name).ToArray();
			Assert.Equal(new[] { "propDisplayName", "propInsert", "propInsertExtension" }, names);
		}

		[Fact]
		public void WithFrenchInConfigurationTheActionsAreNamedInFrench()
		{
			// After a French configuration, actions made by NewAction take French names, display
			// text and grid labels.
			ReadConfiguration("fr");
			Assert.Equal("Insérer", NewAction<ActionInsert>().propDisplayName);
			ActionChangeCase action = NewAction<ActionChangeCase>();
			Assert.StartsWith("Action <Changer la casse> avec les paramètres", action.DisplaySerializeAttributes());
			Assert.Equal("Casse", TypeDescriptor.GetConverter(action).GetProperties(action)["propCase"].DisplayName);
		}
	}
}
