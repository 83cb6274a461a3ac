/*
 * Opens a picture file through GDI+, walks its property items and keeps those whose id is in a
 * fixed id-to-name table, storing each value as text under the tag's name. The constructor does
 * all the work: it loads, reads and disposes the picture, so an instance afterwards only holds the
 * finished name-to-text table, which EXIFextractorEnumerator walks. Load failures are rethrown to
 * the caller after the static flag records whether the file was present, so a caller can tell a
 * missing file from one that is not a picture. ValueText decodes each value's bytes by its EXIF
 * type code.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Imaging;
using System.Text;

namespace Fennovia.EXIF
{
	/// <summary>
	/// Reads a picture's EXIF property items into a table of tag name to value text, enumerated as
	/// System.Web.UI.Pair(name, value).
	/// </summary>
	public class EXIFextractor : IEnumerable
	{
		/// <summary>
		/// Set by the last constructor call: true when the file exists but is no picture.
		/// </summary>
		public static bool ErrorImageFormat;

		/// <summary>
		/// The GDI+ property tag ids and their names.
		/// </summary>
		private static readonly Hashtable _TagNames = new Hashtable
		{
			{ 0x8769, "Exif IFD" }, { 0x8825, "Gps IFD" }, { 0x00FE, "New Subfile Type" }, { 0x00FF, "Subfile Type" },
			{ 0x0100, "Image Width" }, { 0x0101, "Image Height" }, { 0x0102, "Bits Per Sample" },
			{ 0x0103, "Compression" }, { 0x0106, "Photometric Interp" }, { 0x0107, "Thresh Holding" },
			{ 0x0108, "Cell Width" }, { 0x0109, "Cell Height" }, { 0x010A, "Fill Order" },
			{ 0x010D, "Document Name" }, { 0x010E, "Image Description" }, { 0x010F, "Equip Make" },
			{ 0x0110, "Equip Model" }, { 0x0111, "Strip Offsets" }, { 0x0112, "Orientation" },
			{ 0x0115, "Samples PerPixel" }, { 0x0116, "Rows Per Strip" }, { 0x0117, "Strip Bytes Count" },
			{ 0x0118, "Min Sample Value" }, { 0x0119, "Max Sample Value" }, { 0x011A, "X Resolution" },
			{ 0x011B, "Y Resolution" }, { 0x011C, "Planar Config" }, { 0x011D, "Page Name" },
			{ 0x011E, "X Position" }, { 0x011F, "Y Position" }, { 0x0120, "Free Offset" },
			{ 0x0121, "Free Byte Counts" }, { 0x0122, "Gray Response Unit" }, { 0x0123, "Gray Response Curve" },
			{ 0x0124, "T4 Option" }, { 0x0125, "T6 Option" }, { 0x0128, "Resolution Unit" },
			{ 0x0129, "Page Number" }, { 0x012D, "Transfer Funcition" }, { 0x0131, "Software Used" },
			{ 0x0132, "Date Time" }, { 0x013B, "Artist" }, { 0x013C, "Host Computer" }, { 0x013D, "Predictor" },
			{ 0x013E, "White Point" }, { 0x013F, "Primary Chromaticities" }, { 0x0140, "ColorMap" },
			{ 0x0141, "Halftone Hints" }, { 0x0142, "Tile Width" }, { 0x0143, "Tile Length" },
			{ 0x0144, "Tile Offset" }, { 0x0145, "Tile ByteCounts" }, { 0x014C, "InkSet" }, { 0x014D, "Ink Names" },
			{ 0x014E, "Number Of Inks" }, { 0x0150, "Dot Range" }, { 0x0151, "Target Printer" },
			{ 0x0152, "Extra Samples" }, { 0x0153, "Sample Format" }, { 0x0154, "S Min Sample Value" },
			{ 0x0155, "S Max Sample Value" }, { 0x0156, "Transfer Range" }, { 0x0200, "JPEG Proc" },
			{ 0x0201, "JPEG InterFormat" }, { 0x0202, "JPEG InterLength" }, { 0x0203, "JPEG RestartInterval" },
			{ 0x0205, "JPEG LosslessPredictors" }, { 0x0206, "JPEG PointTransforms" }, { 0x0207, "JPEG QTables" },
			{ 0x0208, "JPEG DCTables" }, { 0x0209, "JPEG ACTables" }, { 0x0211, "YCbCr Coefficients" },
			{ 0x0212, "YCbCr Subsampling" }, { 0x0213, "YCbCr Positioning" }, { 0x0214, "REF Black White" },
			{ 0x8773, "ICC Profile" }, { 0x0301, "Gamma" }, { 0x0302, "ICC Profile Descriptor" },
			{ 0x0303, "SRGB RenderingIntent" }, { 0x0320, "Image Title" }, { 0x8298, "Copyright" },
			{ 0x5001, "Resolution X Unit" }, { 0x5002, "Resolution Y Unit" }, { 0x5003, "Resolution X LengthUnit" },
			{ 0x5004, "Resolution Y LengthUnit" }, { 0x5005, "Print Flags" }, { 0x5006, "Print Flags Version" },
			{ 0x5007, "Print Flags Crop" }, { 0x5008, "Print Flags Bleed Width" },
			{ 0x5009, "Print Flags Bleed Width Scale" }, { 0x500A, "Halftone LPI" }, { 0x500B, "Halftone LPIUnit" },
			{ 0x500C, "Halftone Degree" }, { 0x500D, "Halftone Shape" }, { 0x500E, "Halftone Misc" },
			{ 0x500F, "Halftone Screen" }, { 0x5010, "JPEG Quality" }, { 0x5011, "Grid Size" },
			{ 0x5012, "Thumbnail Format" }, { 0x5013, "Thumbnail Width" }, { 0x5014, "Thumbnail Height" },
			{ 0x5015, "Thumbnail ColorDepth" }, { 0x5016, "Thumbnail Planes" }, { 0x5017, "Thumbnail RawBytes" },
			{ 0x5018, "Thumbnail Size" }, { 0x5019, "Thumbnail CompressedSize" },
			{ 0x501A, "Color Transfer Function" }, { 0x501B, "Thumbnail Data" }, { 0x5020, "Thumbnail ImageWidth" },
			{ 0x5021, "Thumbnail ImageHeight" }, { 0x5022, "Thumbnail BitsPerSample" },
			{ 0x5023, "Thumbnail Compression" }, { 0x5024, "Thumbnail PhotometricInterp" },
			{ 0x5025, "Thumbnail ImageDescription" }, { 0x5026, "Thumbnail EquipMake" },
			{ 0x5027, "Thumbnail EquipModel" }, { 0x5028, "Thumbnail StripOffsets" },
			{ 0x5029, "Thumbnail Orientation" }, { 0x502A, "Thumbnail SamplesPerPixel" },
			{ 0x502B, "Thumbnail RowsPerStrip" }, { 0x502C, "Thumbnail StripBytesCount" },
			{ 0x502D, "Thumbnail ResolutionX" }, { 0x502E, "Thumbnail ResolutionY" },
			{ 0x502F, "Thumbnail PlanarConfig" }, { 0x5030, "Thumbnail ResolutionUnit" },
			{ 0x5031, "Thumbnail TransferFunction" }, { 0x5032, "Thumbnail SoftwareUsed" },
			{ 0x5033, "Thumbnail DateTime" }, { 0x5034, "Thumbnail Artist" }, { 0x5035, "Thumbnail WhitePoint" },
			{ 0x5036, "Thumbnail PrimaryChromaticities" }, { 0x5037, "Thumbnail YCbCrCoefficients" },
			{ 0x5038, "Thumbnail YCbCrSubsampling" }, { 0x5039, "Thumbnail YCbCrPositioning" },
			{ 0x503A, "Thumbnail RefBlackWhite" }, { 0x503B, "Thumbnail CopyRight" }, { 0x5090, "Luminance Table" },
			{ 0x5091, "Chrominance Table" }, { 0x5100, "Frame Delay" }, { 0x5101, "Loop Count" },
			{ 0x5110, "Pixel Unit" }, { 0x5111, "Pixel PerUnit X" }, { 0x5112, "Pixel PerUnit Y" },
			{ 0x5113, "Palette Histogram" }, { 0x829A, "Exposure Time" }, { 0x829D, "F-Number" },
			{ 0x8822, "Exposure Prog" }, { 0x8824, "Spectral Sense" }, { 0x8827, "ISO Speed" }, { 0x8828, "OECF" },
			{ 0x9000, "Ver" }, { 0x9003, "DTOrig" }, { 0x9004, "DTDigitized" }, { 0x9101, "CompConfig" },
			{ 0x9102, "CompBPP" }, { 0x9201, "Shutter Speed" }, { 0x9202, "Aperture" }, { 0x9203, "Brightness" },
			{ 0x9204, "Exposure Bias" }, { 0x9205, "MaxAperture" }, { 0x9206, "SubjectDist" },
			{ 0x9207, "Metering Mode" }, { 0x9208, "LightSource" }, { 0x9209, "Flash" }, { 0x920A, "FocalLength" },
			{ 0x927C, "Maker Note" }, { 0x9286, "User Comment" }, { 0x9290, "DTSubsec" }, { 0x9291, "DTOrigSS" },
			{ 0x9292, "DTDigSS" }, { 0xA000, "FPXVer" }, { 0xA001, "ColorSpace" }, { 0xA002, "PixXDim" },
			{ 0xA003, "PixYDim" }, { 0xA004, "RelatedWav" }, { 0xA005, "Interop" }, { 0xA20B, "FlashEnergy" },
			{ 0xA20C, "SpatialFR" }, { 0xA20E, "FocalXRes" }, { 0xA20F, "FocalYRes" }, { 0xA210, "FocalResUnit" },
			{ 0xA214, "Subject Loc" }, { 0xA215, "Exposure Index" }, { 0xA217, "Sensing Method" },
			{ 0xA300, "FileSource" }, { 0xA301, "SceneType" }, { 0xA302, "CfaPattern" }, { 0x0000, "Gps Ver" },
			{ 0x0001, "Gps LatitudeRef" }, { 0x0002, "Gps Latitude" }, { 0x0003, "Gps LongitudeRef" },
			{ 0x0004, "Gps Longitude" }, { 0x0005, "Gps AltitudeRef" }, { 0x0006, "Gps Altitude" },
			{ 0x0007, "Gps GpsTime" }, { 0x0008, "Gps GpsSatellites" }, { 0x0009, "Gps GpsStatus" },
			{ 0x000A, "Gps GpsMeasureMode" }, { 0x000B, "Gps GpsDop" }, { 0x000C, "Gps SpeedRef" },
			{ 0x000D, "Gps Speed" }, { 0x000E, "Gps TrackRef" }, { 0x000F, "Gps Track" }, { 0x0010, "Gps ImgDirRef" },
			{ 0x0011, "Gps ImgDir" }, { 0x0012, "Gps MapDatum" }, { 0x0013, "Gps DestLatRef" },
			{ 0x0014, "Gps DestLat" }, { 0x0015, "Gps DestLongRef" }, { 0x0016, "Gps DestLong" },
			{ 0x0017, "Gps DestBearRef" }, { 0x0018, "Gps DestBear" }, { 0x0019, "Gps DestDistRef" },
			{ 0x001A, "Gps DestDist" }
		};

		/// <summary>
		/// Tag name to value text. Only the constructor writes it, and nothing changes it
		/// afterwards, so enumerators over it stay valid; a repeated id overwrites the earlier
		/// value.
		/// </summary>
		private Hashtable _Properties = new Hashtable();

		/// <summary>
		/// The two strings are not used by this extractor; callers pass them empty.
		/// </summary>
		public EXIFextractor(string fileName, string separator, string options)
		{
			Image picture;
			// Cleared before the load so a failure flag from an earlier call does not linger after
			// a successful one.
			ErrorImageFormat = false;
			try
			{
				picture = Image.FromFile(fileName);
			}
			catch (Exception)
			{
				// Image.FromFile throws for both a missing file and an unreadable format, and the
				// existence check separates the two: true means the file is there but could not be
				// loaded as a picture. The exception is then rethrown unchanged, so no instance is
				// created.
				ErrorImageFormat = System.IO.File.Exists(fileName);
				throw;
			}
			// Disposing the image after reading releases the file, which Image.FromFile otherwise
			// keeps open; every value is turned into text inside this block, so nothing needs the
			// image afterwards.
			using (picture)
			{
				foreach (PropertyItem item in picture.PropertyItems)
				{
					// Ids not in the name table are skipped, so unknown or private tags never
					// reach the result.
					if (_TagNames.ContainsKey(item.Id))
						_Properties[_TagNames[item.Id]] = ValueText(item);
				}
			}
		}

		public IEnumerator GetEnumerator()
		{
			// Each call gives a fresh enumerator over the same table, positioned before its first
			// entry.
			return new EXIFextractorEnumerator(_Properties);
		}

		/// <summary>
		/// ASCII as text, numbers as numbers, rationals as "n/d"; several values are joined by a
		/// space. Values are little-endian, as Windows gives them.
		/// </summary>
		private static string ValueText(PropertyItem item)
		{
			byte[] value = item.Value;
			// Type 2 is ASCII; trailing NUL terminators are trimmed, so an empty or all-NUL value
			// yields an empty string.
			if (item.Type == 2)
				return Encoding.ASCII.GetString(value).TrimEnd('\0');
			// Bytes per element: 2 for type 3, 4 for types 4 and 9, 8 for types 5 and 10 (a
			// numerator and a denominator), and 1 for every other type, which the default case
			// prints byte by byte.
			int size = item.Type == 3 ? 2 : (item.Type == 4 || item.Type == 9) ? 4 : (item.Type == 5 || item.Type == 10) ? 8 : 1;
			// Bytes left over after the last whole element are ignored, so a type 3 value of 5
			// bytes gives two parts; an empty value gives no parts and so an empty string.
			string[] parts = new string[value.Length / size];
			for (int i = 0; i < parts.Length; i++)
			{
				int offset = i * size;
				switch (item.Type)
				{
					case 3: parts[i] = BitConverter.ToUInt16(value, offset).ToString(); break;
					case 4: parts[i] = BitConverter.ToUInt32(value, offset).ToString(); break;
					case 9: parts[i] = BitConverter.ToInt32(value, offset).ToString(); break;
					// For type 5 the bytes 0x48,0,0,0,1,0,0,0 read as 72 and 1 and become "72/1";
					// the fraction is neither reduced nor evaluated, and a zero denominator is
					// printed as it is.
					case 5: parts[i] = BitConverter.ToUInt32(value, offset) + "/" + BitConverter.ToUInt32(value, offset + 4); break;
					case 10: parts[i] = BitConverter.ToInt32(value, offset) + "/" + BitConverter.ToInt32(value, offset + 4); break;
					default: parts[i] = value[offset].ToString(); break;
				}
			}
			// Example: a type 3 value with bytes 1,0,2,0 gives "1 2".
			return string.Join(" ", parts);
		}
	}
}
