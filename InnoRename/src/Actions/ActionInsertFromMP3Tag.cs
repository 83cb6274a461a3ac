/*
 * Inserts a field read from an MP3 file's ID3 tag, such as the artist, the track number or the
 * duration, into the name, reusing ActionInsert's String insert. Each Execute reads the tag of the
 * file being renamed, writes the chosen field into the inherited _String, and then lets the base
 * place it at the chosen position. The tag kind is saved after all base fields and shown after the
 * base summary.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.ComponentModel;

using FormsUtils;
using HundredMilesSoftware.UltraID3Lib;

namespace Actions
{
	/// <summary>
	/// The grid shows only the tag kind and the position properties of this action.
	/// </summary>
	[TypeConverter(typeof(PropertiesDeluxeTypeConverter))] 
	public class ActionInsertFromMP3Tag:ActionInsert
	{
		#region Class Enumerations 

		public enum MP3TagType {None, Artist, Title, Track, TrackCount, Album, Year, Genre, BitRate, Frequency, Duration}

		#endregion Class Enumerations 

		#region Class Fields

		MP3TagType _mp3TagType = MP3TagType.None;
		/// <summary>
		/// One tag reader is kept for the action's lifetime and reused by every Execute.
		/// </summary>
		UltraID3 m_UltraID3;

		#endregion Class Fields

		#region CTor

		public ActionInsertFromMP3Tag()
		{
			// The base Execute inserts _String when the type is String, and that is where the tag
			// value is placed. Loaded settings can overwrite this value.
			_InsertType = InsertType.String;
			m_UltraID3 =  new UltraID3();
		}

		#endregion CTor

		#region Overrides

		public override void SetCultureDependencies(System.Resources.ResourceManager rm, System.Globalization.CultureInfo cult)
		{
			base.SetCultureDependencies (rm, cult);
			_DisplayName = rm.GetString ("txtIDtxtActionDoInsertFromMP3Tag", cult);
		}

		public override string SerializeAttributes()
		{
			return (base.SerializeAttributes()
				+ Enum.GetName(typeof(MP3TagType), _mp3TagType) + ";");
		}
		
		public override bool UnSerializeAttributes (ref string Attributes)
		{
			if (!base.UnSerializeAttributes(ref Attributes))
				return false;
			// Read after the base has consumed its fields, so this is the last field.
			_mp3TagType = (MP3TagType)Enum.Parse(typeof(MP3TagType), Attributes.Substring(0,Attributes.IndexOf(";")), true);
			Attributes = Attributes.Remove(0,(Attributes.IndexOf(";")+1));
			return true;
		}
		
		public override string DisplaySerializeAttributes ()
		{
			return (base.DisplaySerializeAttributes() + " "
				+ _ResourceManager.GetString ("txtID_WithParameters", _Culture) + " '" + Enum.GetName(typeof(MP3TagType), _mp3TagType) + "'");
		}
		
		public override BaseAction Clone()
		{
			ActionInsertFromMP3Tag _Clone = (ActionInsertFromMP3Tag)base.Clone();
			_Clone._mp3TagType = _mp3TagType;
			return _Clone;
		}

		public override void Init()
		{
			base.Init();
		}

		public override bool Execute (ref string Name)
		{
			// Reads the tag of _FullPathFileName on every call, so each name gets its own file's
			// values.
			m_UltraID3.Read(_FullPathFileName);

			// None matches no case and leaves _String as it was, so the base inserts the previous
			// or saved string.
			switch (_mp3TagType)
			{
				case (MP3TagType.Artist):
					_String = m_UltraID3.Artist;
					break;
				case (MP3TagType.Album):
					_String = m_UltraID3.Album;
					break;
				case (MP3TagType.Genre):
					_String = m_UltraID3.Genre;
					break;
				case (MP3TagType.Title):
					_String = m_UltraID3.Title;
					break;
				case (MP3TagType.Track):
					_String = m_UltraID3.TrackNum.ToString();
					break;
				case (MP3TagType.TrackCount):
					_String = m_UltraID3.TrackCount.ToString();
					break;
				case (MP3TagType.Year):
					_String = m_UltraID3.Year.ToString();
					break;
				case (MP3TagType.BitRate):
					_String = m_UltraID3.FirstMPEGFrameInfo.Bitrate.ToString();
					break;
				case (MP3TagType.Duration):
					// Minutes and Seconds are TimeSpan components, each padded to two digits: 3
					// min 7 s gives "03:07".
					_String = String.Format("{0:00}:{1:00}", 
							m_UltraID3.Duration.Minutes,
							m_UltraID3.Duration.Seconds);
					break;
				case (MP3TagType.Frequency):
					_String = m_UltraID3.FirstMPEGFrameInfo.Frequency.ToString();
					break;
			}
			if (!base.Execute (ref Name))
				return false;
			return true;
		}

		#endregion Overrides

		#region Dynamic Property

		/// <summary>
		/// Replaces the base provider entirely. It shows the tag kind and the two position
		/// properties and hides every other property, including the insert type.
		/// </summary>
		public override void DynamicPropertyAttributesProvider (PropertyAttributes attributes)
		{
			switch (attributes.Name)
			{
				case ("propInsertFromMP3Tag"):
					attributes.IsBrowsable = true;
					break;
				case ("propInsertPositionType"):
					attributes.IsBrowsable = _InsertType!=InsertType.Extension;
					break;
				case ("propInsertPositionIndex"):
					attributes.IsBrowsable = _InsertType!=InsertType.Extension;
					break;
				default:
					attributes.IsBrowsable = false;
					break;
			}
		}

		#endregion Dynamic Property

		#region Public Properties
		[Category ("General")]
		public MP3TagType propInsertFromMP3Tag
		{
			get { return _mp3TagType; }
			set { _mp3TagType = value; }
		}
		#endregion Public Properties
	}
}
