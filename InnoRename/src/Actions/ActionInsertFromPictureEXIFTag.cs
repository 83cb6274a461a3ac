/*
 * Inserts the text of one chosen EXIF tag, read from the current picture file, into the name
 * through the insert base class. A lookup table pairs each stored tag name with its display name.
 * The nested converter offers the display column as a fixed drop-down list through a static array
 * that every constructor refills. The selected tag is saved as raw text ended by ';'. Execute
 * builds an extractor for the file, reports failures and returns false, or else copies the
 * matching tag's value into _String before the base insert runs. The property provider hides every
 * property except the tag choice and the two position settings.
 */
using System;
using System.Web.UI;
using System.Windows.Forms;
using System.Security.Cryptography;
using System.IO;
using System.ComponentModel;
using System.Resources;
using System.Globalization;
using Fennovia.EXIF;
using FormsUtils;
using Nevron.UI.WinForm;

namespace Actions
{
	/// <summary>
	/// Summary description for ActionInsertFromPictureEXIFTag.
	/// </summary>
	[TypeConverter (typeof (PropertiesDeluxeTypeConverter))]
	public class ActionInsertFromPictureEXIFTag : Actions.ActionInsert
	{				
    /// <summary>
    /// GetStandardValuesExclusive returning true limits the property grid to the listed entries.
    /// The list comes from the static _PictureEXIFDisplayList, which is only filled when an
    /// instance is constructed.
    /// </summary>
    public class PictureEXIFConverterTagType : StringConverter
    {
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            return true;
        }

        public override System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            return new StandardValuesCollection(_PictureEXIFDisplayList);
        }
    }
    
    /// <summary>
    /// Column 0 is the stored and serialized name, which Execute compares with the names the
    /// extractor reports. Column 1 is what the grid shows, and the property translates between the
    /// two. In every row both columns hold the same text, so the translation currently returns its
    /// input. The declared [214, 2] size must equal the number of rows listed, or the initializer
    /// does not compile.
    /// </summary>
    private string[,] _PictureEXIFTagTypeLookup = new string [214, 2]
	{
	{ "Exif IFD", "Exif IFD" },
	{ "Gps IFD", "Gps IFD" },
	{ "New Subfile Type", "New Subfile Type" },
	{ "Subfile Type", "Subfile Type" },
	{ "Image Width", "Image Width" },
	{ "Image Height", "Image Height" },
	{ "Bits Per Sample", "Bits Per Sample" },
	{ "Compression", "Compression" },
	{ "Photometric Interp", "Photometric Interp" },
	{ "Thresh Holding", "Thresh Holding" },
	{ "Cell Width", "Cell Width" },
	{ "Cell Height", "Cell Height" },
	{ "Fill Order", "Fill Order" },
	{ "Document Name", "Document Name" },
	{ "Image Description", "Image Description" },
	{ "Equip Make", "Equip Make" },
	{ "Equip Model", "Equip Model" },
	{ "Strip Offsets", "Strip Offsets" },
	{ "Orientation", "Orientation" },
	{ "Samples PerPixel", "Samples PerPixel" },
	{ "Rows Per Strip", "Rows Per Strip" },
	{ "Strip Bytes Count", "Strip Bytes Count" },
	{ "Min Sample Value", "Min Sample Value" },
	{ "Max Sample Value", "Max Sample Value" },
	{ "X Resolution", "X Resolution" },
	{ "Y Resolution", "Y Resolution" },
	{ "Planar Config", "Planar Config" },
	{ "Page Name", "Page Name" },
	{ "X Position", "X Position" },
	{ "Y Position", "Y Position" },	
	{ "Free Offset", "Free Offset" },	
	{ "Free Byte Counts", "Free Byte Counts" },	
	{ "Gray Response Unit", "Gray Response Unit" },
	{ "Gray Response Curve", "Gray Response Curve" },
	{ "T4 Option", "T4 Option" },		
	{ "T6 Option", "T6 Option" },		
	{ "Resolution Unit", "Resolution Unit" },
	{ "Page Number", "Page Number" },
	{ "Transfer Funcition", "Transfer Funcition" },
	{ "Software Used", "Software Used" },
	{ "Date Time", "Date Time" },
	{ "Artist", "Artist" },
	{ "Host Computer", "Host Computer" },
	{ "Predictor", "Predictor" },
	{ "White Point", "White Point" },
	{ "Primary Chromaticities", "Primary Chromaticities" },
	
	{ "ColorMap", "ColorMap" },
	{ "Halftone Hints", "Halftone Hints" },
	{ "Tile Width", "Tile Width" },
	{ "Tile Length", "Tile Length" },
	{ "Tile Offset", "Tile Offset" },
	{ "Tile ByteCounts", "Tile ByteCounts" },
	{ "InkSet", "InkSet" },
	{ "Ink Names", "Ink Names" },
	{ "Number Of Inks", "Number Of Inks" },
	{ "Dot Range", "Dot Range" },
	{ "Target Printer", "Target Printer" },
	{ "Extra Samples", "Extra Samples" },
	{ "Sample Format", "Sample Format" },
	{ "S Min Sample Value", "S Min Sample Value" },
	{ "S Max Sample Value", "S Max Sample Value" },
	{ "Transfer Range", "Transfer Range" },	
	{ "JPEG Proc", "JPEG Proc" },	
	{ "JPEG InterFormat", "JPEG InterFormat" },
	{ "JPEG InterLength", "JPEG InterLength" },
	{ "JPEG RestartInterval", "JPEG RestartInterval" },
	{ "JPEG LosslessPredictors", "JPEG LosslessPredictors" },
	{ "JPEG PointTransforms", "JPEG PointTransforms" },
	{ "JPEG QTables", "JPEG QTables" },
	{ "JPEG DCTables", "JPEG DCTables" },
	{ "JPEG ACTables", "JPEG ACTables" },
	{ "YCbCr Coefficients", "YCbCr Coefficients" },
	{ "YCbCr Subsampling", "YCbCr Subsampling" },
	{ "YCbCr Positioning", "YCbCr Positioning" },
	{ "REF Black White", "REF Black White" },
	{ "ICC Profile", "ICC Profile" },
	{ "Gamma", "Gamma" },
	{ "ICC Profile Descriptor", "ICC Profile Descriptor" },
	{ "SRGB RenderingIntent", "SRGB RenderingIntent" },
	{ "Image Title", "Image Title" },
	{ "Copyright", "Copyright" },	
	{ "Resolution X Unit", "Resolution X Unit" },
	{ "Resolution Y Unit", "Resolution Y Unit" },
	{ "Resolution X LengthUnit", "Resolution X LengthUnit" },
	{ "Resolution Y LengthUnit", "Resolution Y LengthUnit" },
	{ "Print Flags", "Print Flags" },
	{ "Print Flags Version", "Print Flags Version" },
	{ "Print Flags Crop", "Print Flags Crop" },
	{ "Print Flags Bleed Width", "Print Flags Bleed Width" },
	{ "Print Flags Bleed Width Scale", "Print Flags Bleed Width Scale" },
	{ "Halftone LPI", "Halftone LPI" },
	{ "Halftone LPIUnit", "Halftone LPIUnit" },
	{ "Halftone Degree", "Halftone Degree" },
	{ "Halftone Shape", "Halftone Shape" },
	{ "Halftone Misc", "Halftone Misc" },
	{ "Halftone Screen", "Halftone Screen" },
	{ "JPEG Quality", "JPEG Quality" },
	{ "Grid Size", "Grid Size" },
	{ "Thumbnail Format", "Thumbnail Format" },
	{ "Thumbnail Width", "Thumbnail Width" },
	{ "Thumbnail Height", "Thumbnail Height" },
	{ "Thumbnail ColorDepth", "Thumbnail ColorDepth" },
	{ "Thumbnail Planes", "Thumbnail Planes" },
	{ "Thumbnail RawBytes", "Thumbnail RawBytes" },
	{ "Thumbnail Size", "Thumbnail Size" },
	{ "Thumbnail CompressedSize", "Thumbnail CompressedSize" },
	{ "Color Transfer Function", "Color Transfer Function" },
	{ "Thumbnail Data", "Thumbnail Data" },
	{ "Thumbnail ImageWidth", "Thumbnail ImageWidth" },
	{ "Thumbnail ImageHeight", "Thumbnail ImageHeight" },
	{ "Thumbnail BitsPerSample", "Thumbnail BitsPerSample" },
	{ "Thumbnail Compression", "Thumbnail Compression" },
	{ "Thumbnail PhotometricInterp", "Thumbnail PhotometricInterp" },
	{ "Thumbnail ImageDescription", "Thumbnail ImageDescription" },
	{ "Thumbnail EquipMake", "Thumbnail EquipMake" },
	{ "Thumbnail EquipModel", "Thumbnail EquipModel" },
	{ "Thumbnail StripOffsets", "Thumbnail StripOffsets" },
	{ "Thumbnail Orientation", "Thumbnail Orientation" },
	{ "Thumbnail SamplesPerPixel", "Thumbnail SamplesPerPixel" },
	{ "Thumbnail RowsPerStrip", "Thumbnail RowsPerStrip" },
	{ "Thumbnail StripBytesCount", "Thumbnail StripBytesCount" },
	{ "Thumbnail ResolutionX", "Thumbnail ResolutionX" },
	{ "Thumbnail ResolutionY", "Thumbnail ResolutionY" },
	{ "Thumbnail PlanarConfig", "Thumbnail PlanarConfig" },
	{ "Thumbnail ResolutionUnit", "Thumbnail ResolutionUnit" },
	{ "Thumbnail TransferFunction", "Thumbnail TransferFunction" },
	{ "Thumbnail SoftwareUsed", "Thumbnail SoftwareUsed" },
	{ "Thumbnail DateTime", "Thumbnail DateTime" },
	{ "Thumbnail Artist", "Thumbnail Artist" },
	{ "Thumbnail WhitePoint", "Thumbnail WhitePoint" },
	{ "Thumbnail PrimaryChromaticities", "Thumbnail PrimaryChromaticities" },
	{ "Thumbnail YCbCrCoefficients", "Thumbnail YCbCrCoefficients" },
	{ "Thumbnail YCbCrSubsampling", "Thumbnail YCbCrSubsampling" },
	{ "Thumbnail YCbCrPositioning", "Thumbnail YCbCrPositioning" },
	{ "Thumbnail RefBlackWhite", "Thumbnail RefBlackWhite" },
	{ "Thumbnail CopyRight", "Thumbnail CopyRight" },
	{ "Luminance Table", "Luminance Table" },
	{ "Chrominance Table", "Chrominance Table"  },
	{ "Frame Delay", "Frame Delay" },
	{ "Loop Count", "Loop Count" },
	{ "Pixel Unit", "Pixel Unit" },
	{ "Pixel PerUnit X", "Pixel PerUnit X" },
	{ "Pixel PerUnit Y", "Pixel PerUnit Y" },
	{ "Palette Histogram", "Palette Histogram" },
	{ "Exposure Time", "Exposure Time" },
	{ "F-Number", "F-Number" },
	{ "Exposure Prog", "Exposure Prog" },
	{ "Spectral Sense", "Spectral Sense" },
	{ "ISO Speed", "ISO Speed" },
	{ "OECF", "OECF" },
	{ "Ver", "Ver" },
	{ "DTOrig", "DTOrig" },
	{ "DTDigitized", "DTDigitized" },
	{ "CompConfig", "CompConfig" },
	{ "CompBPP", "CompBPP" },
	{ "Shutter Speed", "Shutter Speed" },
	{ "Aperture", "Aperture" },
	{ "Brightness", "Brightness" },
	{ "Exposure Bias", "Exposure Bias" },
	{ "MaxAperture", "MaxAperture" },
	{ "SubjectDist", "SubjectDist" },
	{ "Metering Mode", "Metering Mode" },
	{ "LightSource", "LightSource" },
	{ "Flash", "Flash" },
	{ "FocalLength", "FocalLength" },
	{ "Maker Note", "Maker Note" },
	{ "User Comment", "User Comment" },
	{ "DTSubsec", "DTSubsec" },
	{ "DTOrigSS", "DTOrigSS" },
	{ "DTDigSS", "DTDigSS" },
	{ "FPXVer", "FPXVer" },
	{ "ColorSpace", "ColorSpace" },
	{ "PixXDim", "PixXDim" },
	{ "PixYDim", "PixYDim" },
	{ "RelatedWav", "RelatedWav" },
	{ "Interop", "Interop" },
	{ "FlashEnergy", "FlashEnergy" },
	{ "SpatialFR", "SpatialFR" },
	{ "FocalXRes", "FocalXRes" },
	{ "FocalYRes", "FocalYRes" },
	{ "FocalResUnit", "FocalResUnit" },
	{ "Subject Loc", "Subject Loc" },
	{ "Exposure Index", "Exposure Index" },
	{ "Sensing Method", "Sensing Method" },
	{ "FileSource", "FileSource" },
	{ "SceneType", "SceneType" },
	{ "CfaPattern", "CfaPattern" },
	{ "Gps Ver", "Gps Ver" },
	{ "Gps LatitudeRef", "Gps LatitudeRef" },
	{ "Gps Latitude", "Gps Latitude" },
	{ "Gps LongitudeRef", "Gps LongitudeRef" },
	{ "Gps Longitude", "Gps Longitude" },
	{ "Gps AltitudeRef", "Gps AltitudeRef" },
	{ "Gps Altitude", "Gps Altitude" },
	{ "Gps GpsTime", "Gps GpsTime" },
	{ "Gps GpsSatellites", "Gps GpsSatellites" },
	{ "Gps GpsStatus", "Gps GpsStatus" },
	{ "Gps GpsMeasureMode", "Gps GpsMeasureMode" },
	{ "Gps GpsDop", "Gps GpsDop" },
	{ "Gps SpeedRef", "Gps SpeedRef" },
	{ "Gps Speed", "Gps Speed" },
	{ "Gps TrackRef", "Gps TrackRef" },
	{ "Gps Track", "Gps Track" },
	{ "Gps ImgDirRef", "Gps ImgDirRef" },
	{ "Gps ImgDir", "Gps ImgDir" },
	{ "Gps MapDatum", "Gps MapDatum" },
	{ "Gps DestLatRef", "Gps DestLatRef" },
	{ "Gps DestLat", "Gps DestLat" },
	{ "Gps DestLongRef", "Gps DestLongRef" },
	{ "Gps DestLong", "Gps DestLong" },
	{ "Gps DestBearRef", "Gps DestBearRef" },
	{ "Gps DestBear", "Gps DestBear" },
	{ "Gps DestDistRef", "Gps DestDistRef" },
	{ "Gps DestDist", "Gps DestDist" }
	};

		/// <summary>
		/// A new extractor replaces this on every Execute, so it only ever describes the last file
		/// processed.
		/// </summary>
		private EXIFextractor _EXIFextractor;
		
		/* Display strings of the EXIF tags */
		private static string[] _PictureEXIFDisplayList;
		/// <summary>
		/// The constructor assigns the same default again.
		/// </summary>
		private string _PictureEXIFTagType	= "Exif IFD";


		/* Action    */
		public ActionInsertFromPictureEXIFTag() : base()
		{
			int i;

			_PictureEXIFTagType	= "Exif IFD";	
			// String mode makes the base insert the text held in _String, which Execute fills from
			// the tag.
			_InsertType = ActionInsert.InsertType.String;

			// Fill in EXIF tag display strings
			_PictureEXIFDisplayList = new string[_PictureEXIFTagTypeLookup.Length /2];
			// Length of a two-dimensional array counts every element, so 214 rows × 2 = 428, and
			// 428 / 2 gives 214 display entries. The array is static, so each new instance
			// overwrites the list shared by all instances and by the converter.
			for (i = 0; i < _PictureEXIFTagTypeLookup.Length/2; i++) _PictureEXIFDisplayList[i] = _PictureEXIFTagTypeLookup[i, 1];
		}


		public override void SetCultureDependencies(ResourceManager rm, CultureInfo cult)
		{
			base.SetCultureDependencies(rm, cult);
 
			_DisplayName			= rm.GetString("txtIDtxtActionDoInsertFromPictureEXIFTag", cult);
		}

		public override string SerializeAttributes()
		{
			return base.SerializeAttributes() + _PictureEXIFTagType + ";";
		}

		/// <summary>
		/// The tag text is taken up to the first ';' and is not checked against the table. The
		/// property getter later expects it to appear in column 0. None of the table's names
		/// contain ';', and this format depends on that.
		/// </summary>
		public override bool UnSerializeAttributes(ref string Attributes)
		{
			if (!base.UnSerializeAttributes(ref Attributes)) return false;

			_PictureEXIFTagType	= Attributes.Substring(0, Attributes.IndexOf(";"));
			Attributes			= Attributes.Remove(0, Attributes.IndexOf(";") +1);
		 
			return true;
		}

		public override string DisplaySerializeAttributes()
		{
			return base.DisplaySerializeAttributes() + " " + _ResourceManager.GetString("txtID_WithParameters", _Culture) + "'" + _PictureEXIFTagType + "'";
		}

		public override BaseAction Clone()
		{
			ActionInsertFromPictureEXIFTag lClonedAction;
			lClonedAction	= (ActionInsertFromPictureEXIFTag) base.Clone();

			lClonedAction._PictureEXIFTagType	= _PictureEXIFTagType;
						
			return lClonedAction;
		}

		/// <summary>
		/// Does nothing beyond the base initialisation.
		/// </summary>
		public override void Init()
		{
			base.Init();
		}
	

		public override bool Execute(ref string Name)
		{
			// Building the extractor reads the file at _FullPathFileName, which the base class
			// supplies, so an unreadable or unsupported file fails here.
			try
			{
				// Each call builds a new extractor for the current file.
				_EXIFextractor = new EXIFextractor(_FullPathFileName, String.Empty, String.Empty);
			} 
			catch (Exception ex)
			{
				Global.GlobalApp.Log("File : " + _FullPathFileName);

				// A static flag on the extractor type chooses the message. A format failure shows
				// message 33 with error code 25, and any other failure shows message 34 with code
				// 26. Both messages include the current name and the full path.
				if (EXIFextractor.ErrorImageFormat)
					Global.GlobalApp.ShowDialog("", string.Format(_ResourceManager.GetString("txtIDDialog_Msg_33", _Culture), Name) + "<br/>" + _FullPathFileName + Global.GlobalApp.ErrorCode(25), NSystemImages.Error);
				else
					Global.GlobalApp.ShowDialog("", string.Format(_ResourceManager.GetString("txtIDDialog_Msg_34", _Culture), Name) + "<br/>" + _FullPathFileName + Global.GlobalApp.ErrorCode(26), NSystemImages.Error);

				Global.GlobalApp.Log(ex.ToString());
				// Lets the dialog repaint before the batch goes on; this file keeps its name.
				Application.DoEvents();
				return false;
			}

			// The first pair whose name equals the stored tag wins. If none matches, nothing is
			// inserted.
			_String = String.Empty;
			// Enumerating the extractor yields Pair objects: First is the tag name and Second is
			// its value. The == comparison is exact and case-sensitive, so "Gps Altitude" matches
			// only a pair whose name is exactly that text.
			foreach (Pair lPair in _EXIFextractor)
			{				
				if (lPair.First.ToString() == _PictureEXIFTagType)
				{	
					_String = lPair.Second.ToString();
					// The value is passed by reference, so the helper can rewrite it to suit a
					// file name before it is inserted.
					Global.GlobalApp.CheckFileNameValidity(ref _String);
					break;
				}
			}
			
			// The base insert runs after _String is set, and on a file with no matching tag it
			// receives the empty string.
			if (!base.Execute(ref Name)) return false;

			return true;
		}

		/* Properties*/

		public override void DynamicPropertyAttributesProvider(PropertyAttributes attributes)
		{
			// The tag selector is always shown. The two position properties are shown unless the
			// insert type is Extension, which the constructor never sets. Every other property,
			// including inherited ones, is hidden by the default case.
			switch (attributes.Name)
			{
				case "propInsertPictureEXIFTagType": attributes.IsBrowsable = true; break;

				case "propInsertPositionType": attributes.IsBrowsable = !(_InsertType == ActionInsert.InsertType.Extension); break;
				case "propInsertPositionIndex": attributes.IsBrowsable = !(_InsertType == ActionInsert.InsertType.Extension); break;
				
				default: attributes.IsBrowsable = false; break;		
			}
		}
		
		[Category("EXIF Tags")]
		[TypeConverter(typeof(PictureEXIFConverterTagType))]
		[PropertyAttributesProvider("DynamicPropertyAttributesProvider")]
		public string propInsertPictureEXIFTagType
		{
			// Searches column 0 for the stored name and returns the display text from the same
			// row. The loop has no upper bound, so it relies on the stored name being in the
			// table.
			get 
			{				
				int i = 0;				
				while (_PictureEXIFTagTypeLookup[i, 0] != _PictureEXIFTagType) i++;
				return _PictureEXIFTagTypeLookup[i, 1];
			}
			// Performs the reverse lookup, from display text to stored name. Because the drop-down
			// is exclusive, grid edits supply one of the column 1 values this search expects.
			set 
			{
				int i = 0;
				while (_PictureEXIFTagTypeLookup[i, 1] != value) i++;
                _PictureEXIFTagType = _PictureEXIFTagTypeLookup[i, 0];
			}
		}	
	}
}
