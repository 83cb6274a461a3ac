/*
 * Checks that Crypto gives bytes back only with the same passphrase and that FileReadWrite stores
 * text it alone reads back, a missing file reading as empty.
 */
using System.IO;
using System.Text;
using Common;
using SoftwareLocker;
using Xunit;
using static InnoRename.Tests.Helpers;

namespace InnoRename.Tests
{
	public class CryptoTests
	{
		[Fact]
		public void EncryptThenDecryptGivesTheDataBackOnlyWithTheSamePassphrase()
		{
			byte[] data = Encoding.ASCII.GetBytes("some data to keep");
			byte[] cipher = Crypto.Encrypt("passphrase", data);
			Assert.NotEqual(data, cipher);
			Assert.Equal(data, Crypto.Decrypt("passphrase", cipher));
			// Error stays false after a good decrypt, while a wrong passphrase yields other bytes.
			Assert.False(Crypto.Error);
			Assert.NotEqual(data, Crypto.Decrypt("another", cipher));
		}

		[Fact]
		public void FileReadWriteGivesTheTextBackAndNothingForAMissingFile()
		{
			string file = Path.Combine(NewFolder(), "locked");
			FileReadWrite.WriteFile(file, "some text");
			Assert.NotEqual("some text", File.ReadAllText(file));
			Assert.Equal("some text", FileReadWrite.ReadFile(file));
			Assert.Equal("", FileReadWrite.ReadFile(file + ".missing"));
		}
	}
}
