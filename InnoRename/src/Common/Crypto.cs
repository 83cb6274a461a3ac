/*
 * Encrypts and decrypts byte arrays with a key derived from a passphrase, through the Windows
 * CryptoAPI in advapi32.dll. Encrypt and Decrypt each open a temporary provider context and ask
 * GetCryptoKey for an RC2 key derived from the MD5 hash of the passphrase. They run the cipher
 * with the final-block flag set, then free the key and the context in finally blocks. Errors are
 * not thrown: Failed writes the name of the failing API step into the shared static Error and
 * ErrorStrMessage fields, which each call resets first.
 */
using System;
using System.Runtime.InteropServices;

namespace Common
{
	public class Crypto
	{
		/// <summary>
		/// These fields are shared by every call on every thread, so read them right after Encrypt
		/// or Decrypt returns and before another call resets them.
		/// </summary>
		public static bool Error;
		public static string ErrorStrMessage;

		private Crypto()
		{
			Error = false;
			ErrorStrMessage = "";
		}

		/// <summary>
		/// The ciphertext is longer than the input because RC2 is an 8-byte block cipher and the
		/// final call adds padding: 10 input bytes give 16 output bytes, and 16 give 24.
		/// </summary>
		public static byte[] Encrypt(string passphrase, byte[] data)
		{
			byte[] source = null;
			Error = false;
			ErrorStrMessage = "";

			IntPtr phProv = IntPtr.Zero;
			IntPtr phKey = IntPtr.Zero;

			try
			{
				// Open the container
				if (!WinApi.CryptAcquireContext(ref phProv, null, WinApi.MS_DEF_PROV, WinApi.PROV_RSA_FULL, WinApi.CRYPT_VERIFYCONTEXT))
					Failed("CryptAcquireContext");


				// Obtain the crypto key
				phKey = GetCryptoKey(phProv, passphrase);

				// Determine size of the encrypted data
				uint pdwDataLen = (uint) data.Length;
				// With a null buffer, CryptEncrypt only reports the needed output size in
				// pdwDataLen, so this first call sizes the array and encrypts nothing.
				uint pdwBufLen = (uint) data.Length;
				if (!WinApi.CryptEncrypt(phKey, IntPtr.Zero, true, 0, null, ref pdwDataLen, pdwBufLen))
					Failed("CryptEncrypt");

				// Encrypt the data
				source = new byte[pdwDataLen];
				// The plaintext is encrypted in place inside the larger buffer. pdwDataLen is
				// reset to the plaintext length because the first call overwrote it, and pdwBufLen
				// gives the room available for padding.
				Buffer.BlockCopy(data, 0, source, 0, data.Length);
				pdwDataLen = (uint) data.Length;
				pdwBufLen = (uint) source.Length;
				if (!WinApi.CryptEncrypt(phKey, IntPtr.Zero, true, 0, source, ref pdwDataLen, pdwBufLen))
					Failed("CryptEncrypt");
			}
			finally
			{
				// Closing cryptographic provider
				if(phKey != IntPtr.Zero) WinApi.CryptDestroyKey(phKey);
				// The key is destroyed before the context it was created in is released.
				if(phProv!=IntPtr.Zero) WinApi.CryptReleaseContext(phProv, 0);
			}

			return source;
		}

		/// <summary>
		/// CryptDecrypt works on a copy, so the caller's array stays untouched. It decrypts in
		/// place and strips the padding, shrinking pdwDataLen, and the result is then copied into
		/// an exactly sized array: 16 ciphertext bytes come back as 10.
		/// </summary>
		public static byte[] Decrypt(string passphrase, byte[] data)
		{
			// Make a copy of the data to contain the destination buffer.
			byte[] target = data.Clone() as byte[];
			byte[] source = null;
			Error = false;
			ErrorStrMessage = "";

			IntPtr phProv = IntPtr.Zero;
			IntPtr phKey = IntPtr.Zero;

			try
			{
				// Open the container
				if (!WinApi.CryptAcquireContext(ref phProv, null, WinApi.MS_DEF_PROV, WinApi.PROV_RSA_FULL, WinApi.CRYPT_VERIFYCONTEXT))
					Failed("CryptAcquireContext");


				// Obtain the crypto key
				phKey = GetCryptoKey(phProv, passphrase);

				// Decrypt the data
				uint pdwDataLen = (uint) target.Length;
				if (!WinApi.CryptDecrypt(phKey, IntPtr.Zero, true, 0, target, ref pdwDataLen))
					Failed("CryptDecrypt");

				// Copy the result to a properly-length buffer
				source = new byte[pdwDataLen];
				Buffer.BlockCopy(target, 0, source, 0, (int) pdwDataLen);
			}
			finally
			{
				// Closing cryptographic provider
				if(phKey != IntPtr.Zero) WinApi.CryptDestroyKey(phKey);
				if (phProv != IntPtr.Zero) WinApi.CryptReleaseContext(phProv, 0);
			}

			return source;
		}

		/// <summary>
		/// The ASCII bytes of the passphrase are hashed with MD5 and an RC2 key is derived from
		/// that hash. Characters outside ASCII become '?', so passphrases that differ only in such
		/// characters give the same key. Flag 1 matches CRYPT_EXPORTABLE. The hash handle is freed
		/// here, while the caller owns the returned key handle and destroys it.
		/// </summary>
		static IntPtr GetCryptoKey(IntPtr hProv, string passphrase)
		{
			IntPtr phHash = IntPtr.Zero;
			IntPtr phKey = IntPtr.Zero;
			
			try
			{
				// Create a crypto hashing object
				if (!WinApi.CryptCreateHash(hProv, WinApi.CALG_MD5, IntPtr.Zero, 0, ref phHash))
					Failed("CryptCreateHash");

				// Hash the password
				byte[] bytes = System.Text.Encoding.ASCII.GetBytes(passphrase);
				if (!WinApi.CryptHashData(phHash, bytes, (uint)bytes.Length, 0))
					Failed("CryptHashData");

				// Create the decryption key. The key is dependent upon the password.
				if (!WinApi.CryptDeriveKey(hProv, WinApi.CALG_RC2, phHash, 1, ref phKey))
					Failed("CryptDeriveKey");
			}
			finally
			{
				// Destroy the hashing object
				if (phHash != IntPtr.Zero) WinApi.CryptDestroyHash(phHash);
			}

			return phKey;
		}

		/// <summary>
		/// Failed only records the step name and sets Error. It does not throw, so the calling
		/// method carries on after a failed step.
		/// </summary>
		private static void Failed(string command)
		{
			Error = true;
			ErrorStrMessage = command;
		}

		class WinApi
		{
			private const uint ALG_CLASS_HASH = (4 << 13);
			private const uint ALG_TYPE_ANY = (0);
			private const uint ALG_CLASS_DATA_ENCRYPT = (3 << 13);

			private const uint ALG_TYPE_STREAM = (4 << 9);
			private const uint ALG_TYPE_BLOCK = (3 << 9);

			private const uint ALG_SID_DES = 1;
			private const uint ALG_SID_RC4 = 1;
			private const uint ALG_SID_RC2 = 2;
			private const uint ALG_SID_MD5 = 3;

			/// <summary>
			/// An algorithm id is the OR of class, type and sub-id bits: CALG_MD5 is (4 &lt;&lt;
			/// 13) | 0 | 3 = 0x8003, and CALG_RC2 is (3 &lt;&lt; 13) | (3 &lt;&lt; 9) | 2 = 0x6602.
			/// </summary>
			public static readonly uint CALG_MD5 = ALG_CLASS_HASH | ALG_TYPE_ANY | ALG_SID_MD5;
			public static readonly uint CALG_DES = ALG_CLASS_DATA_ENCRYPT | ALG_TYPE_BLOCK | ALG_SID_DES;
			public static readonly uint CALG_RC2 = ALG_CLASS_DATA_ENCRYPT | ALG_TYPE_BLOCK | ALG_SID_RC2;
			public static readonly uint CALG_RC4 = ALG_CLASS_DATA_ENCRYPT | ALG_TYPE_STREAM | ALG_SID_RC4;

			public const string MS_DEF_PROV	="Microsoft Base Cryptographic Provider v1.0";

			// For CryptAcquireContext
			public const uint PROV_RSA_FULL = 1;

			public const uint CRYPT_VERIFYCONTEXT = 0xF0000000;
			public const uint CRYPT_EXPORTABLE = 0x00000001;

			// Crypto API functions
			private const string CryptDll = "advapi32.dll";
			[DllImport(CryptDll, CharSet=CharSet.Auto, SetLastError=true)]
			public static extern bool CryptAcquireContext(ref IntPtr phProv, string pszContainer, string pszProvider, uint dwProvType, uint dwFlags);
			[DllImport(CryptDll, CharSet=CharSet.Auto, SetLastError=true)]
			public static extern bool CryptReleaseContext(IntPtr hProv, uint dwFlags);
			[DllImport(CryptDll, CharSet=CharSet.Auto, SetLastError=true)]
			public static extern bool CryptDeriveKey(IntPtr hProv, uint Algid, IntPtr hBaseData, uint dwFlags, ref IntPtr phKey);
			[DllImport(CryptDll, CharSet=CharSet.Auto, SetLastError=true)]
			public static extern bool CryptCreateHash(IntPtr hProv, uint Algid, IntPtr hKey, uint dwFlags, ref IntPtr phHash);
			[DllImport(CryptDll, CharSet=CharSet.Auto, SetLastError=true)]
			public static extern bool CryptHashData(IntPtr hHash, byte[] pbData, uint dwDataLen, uint dwFlags);
			[DllImport(CryptDll, CharSet=CharSet.Auto, SetLastError=true)]
			public static extern bool CryptEncrypt(IntPtr hKey, IntPtr hHash, bool Final, uint dwFlags, [In, Out] byte[] pbData, ref uint pdwDataLen, uint dwBufLen);
			[DllImport(CryptDll, CharSet=CharSet.Auto, SetLastError=true)]
			public static extern bool CryptDecrypt(IntPtr hKey, IntPtr hHash, bool Final, uint dwFlags, [In, Out] byte[] pbData, ref uint pdwDataLen);
			[DllImport(CryptDll, CharSet=CharSet.Auto, SetLastError=true)]
			public static extern bool CryptDestroyHash(IntPtr hHash);
			[DllImport(CryptDll, CharSet=CharSet.Auto, SetLastError=true)]
			public static extern bool CryptDestroyKey(IntPtr hKey);

			// Kernel API functions
			private const string KernelDll = "kernel32.dll";
			[DllImport(KernelDll, CharSet=CharSet.Auto, SetLastError=true)]
			public static extern uint GetLastError();

			// Format message value
			public const uint FORMAT_MESSAGE_FROM_SYSTEM	= 0x00001000;

			[DllImport(KernelDll, CharSet=CharSet.Auto, SetLastError=true)]
			public static extern uint FormatMessage(uint dwFlags, string lpSource, uint dwMessageId,
				uint dwLanguageId, System.Text.StringBuilder lpBuffer, uint nSize, 
				string[] Arguments);
		}
	}
}
