using System;
using System.IO;
using System.Text;
using System.Security.Cryptography;

namespace SoftwareLocker
{
	/// <summary>
	/// This class is used to encrypt / decrypt text based in TripeDES Cryptography service
	/// </summary>
	class FileReadWrite
	{
		static  public byte[] key = {1,2,3,4,5,6,7,8,9,10,11,12,13,14,15,16,17,18,19,20,21,22,23,24 };
		static  private byte[] iv = new byte[8];
		
	/// <summary>
	/// Function used to read an encrypted file
	/// </summary>
	/// <param name="FilePath">File Path</param>
	/// <returns></returns>
	static public string ReadFile(string FilePath)
	{
		FileInfo fInfo = new FileInfo(FilePath);
		if(!fInfo.Exists)		return string.Empty;	//nothing to read !

		FileStream fStreamIn = new FileStream(FilePath, FileMode.Open, FileAccess.Read);
		TripleDES des = new TripleDESCryptoServiceProvider();
		CryptoStream cStreamIn = new CryptoStream(fStreamIn, des.CreateDecryptor(key, iv), CryptoStreamMode.Read);
		StringBuilder final=new StringBuilder();
		int data;
		// The ciphertext always exceeds the text plus terminator, so the zero written by WriteFile
		// ends the loop first.
		for (int index=0; index<fStreamIn.Length ; index++)
		{
			data=cStreamIn.ReadByte();
			//NULL terminated !
			if (data==0) break;	
			final.Append(Convert.ToChar(data));
		}
		cStreamIn.Close();
		fStreamIn.Close();
		return final.ToString();			
		
	}

	/// <summary>
	///  Function used to write and encrypte a file
	/// </summary>
	/// <param name="FilePath">File path</param>
	/// <param name="Data">Data to crypt</param>
	static public void WriteFile(string FilePath, string Data)
	{
		// OpenOrCreate does not truncate, so bytes from a longer earlier file stay after the new
		// ciphertext.
		FileStream fStreamOut = new FileStream(FilePath, FileMode.OpenOrCreate, FileAccess.Write);
		TripleDES des = new TripleDESCryptoServiceProvider();
		CryptoStream cStreamOut = new CryptoStream(fStreamOut, des.CreateEncryptor(key, iv), CryptoStreamMode.Write);
		// ASCII turns non-ASCII characters into '?', and ReadFile maps each byte back to one
		// character.
		byte[] TextData= System.Text.Encoding.ASCII.GetBytes(Data);
		cStreamOut.Write(TextData, 0, TextData.Length);
		// A zero character inside Data would cut ReadFile short.
		cStreamOut.WriteByte(0);		//null terminated
		cStreamOut.Close();
		fStreamOut.Close();			
	}
	}	
}
