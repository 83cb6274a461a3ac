/*
 * Defines a rename action that deletes text from a file name, set up through a property grid and
 * stored as a ';'-separated record. Execute picks what to delete (a regex pattern, a literal char,
 * spaces, the extension, outer blanks or the whole name) and hands regex cases to ParseSubString.
 * ParseSubString cuts the name down to a range chosen by the position type, removes matches there
 * as the occurrence type says, and puts the name back together. SerializeAttributes and
 * UnSerializeAttributes must keep the same field order. The special-character lookup table links
 * each stored regex pattern to the text the grid shows.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Resources;
using FormsUtils;
using GlobalizedPropertyGrid;
using System.Text.RegularExpressions;
using System.IO;

namespace Actions
{
	[TypeConverter(typeof(PropertiesDeluxeTypeConverter))] 
	public class ActionDelete: BaseAction
	{
		// Delegates
		public delegate void ParsingDeleteDelegate(ref string NameValue, string ValueToDelete);
	
		//--------------------------------------------------------------------

		// SpecialCharactersLookup Array
		string[,] _SpecialCharactersLookup = {
			{"[^0-9]", "Keep only numbers"},
			{"[^a-zA-Z]", "Keep only letters"},
			{"[^0-9a-zA-Z]", "Keep numbers and letters"},
			{"[^0-9a-zA-Z*\\-+$&#,]", "Keep numbers, letters and '*', '-', '+', '$', '&', '#', ','"}
		};
		/// <summary>
		/// Static so that SpecialCharactersConverter, which has no instance, can read it; every
		/// constructor refills it from column 1 of the lookup, so it holds the display texts in
		/// table order.
		/// </summary>
		static string[] _SpecialCharactersDisplayList;				

		//--------------------------------------------------------------------

		// DeleteType propDelete enum
		public enum DeleteType
		{
			/// <summary>
			/// Extension, Trim and All change the name directly and ignore the position and
			/// occurrence settings; the other types go through ParseSubString.
			/// </summary>
			Extension,
			String,
			CharASCIICode,
			Spaces, 
			RedundantSpaces,
			SpecialCharacters,
			Trim,
			All
		}
	
		//--------------------------------------------------------------------

		// DeleteOccurenceType propDeleteOccurenceType
		public enum DeleteOccurenceType
		{
			/// <summary>
			/// The n variants use _OccurenceNumber as the count; the Last variants match right to
			/// left, so they remove from the end of the range.
			/// </summary>
			AllOccurence,
			FirstOccurence,
			LastOccurence,
			nFirstOccurence,
			nLastOccurence 
		}
	
		//--------------------------------------------------------------------

		// DeletePositionType propDeletePositionType
		public enum DeletePositionType
		{
			/// <summary>
			/// A start pattern is itself kept, since the range begins just after it; an end pattern
			/// is also kept, since the range stops just before it. First and Last choose IndexOf or
			/// LastIndexOf.
			/// </summary>
			Everywhere,
			AfterFirstPattern,
			AfterLastPattern,
			AfterPosition,
			BeforeFistPattern,
			BeforeLastPattern,
			BeforePosition,
			BetweenPositions,
			BetweenTwoFirstPatterns,
			BetweenFirstAndLastPatterns,
			BetweenFirstPatternAndPosition,
			BetweenPositionAndFirstPattern,
			BetweenLastPatternAndPosition,
			BetweenPositionAndLastPattern
		}
		
		//--------------------------------------------------------------------

		// Private members
		private DeleteType _DeleteType;
		private string _DeleteString; 
		/// <summary>
		/// A single byte; Execute turns it into a char and escapes it, so it matches literally and
		/// not as a regex symbol.
		/// </summary>
		private Byte _CharASCIICode;
		/// <summary>
		/// Holds a pattern from column 0 of the lookup, not its display text; the property getter
		/// and DisplaySerializeAttributes search the table for it.
		/// </summary>
		private string _SpecialCharacters;
		
		private DeletePositionType _DeletePositionType; 
		private DeleteOccurenceType _DeleteOccurenceType;
		private string _DeletePositionPatternStart;
		private string _DeletePositionPatternEnd;
		/// <summary>
		/// Zero-based indexes, and both ends of a range are inclusive.
		/// </summary>
		private int	_DeletePositionIndexStart;
		private int _DeletePositionIndexEnd;
	

		 
		private bool _IgnoreCase;
		/// <summary>
		/// Read only by nFirstOccurence and nLastOccurence, as the Regex.Replace count.
		/// </summary>
		private int _OccurenceNumber;

		//--------------------------------------------------------------------

		// Constructor
		public ActionDelete()
		{
			// Display List construction
			_SpecialCharactersDisplayList = new string[_SpecialCharactersLookup.Length/2];
			for (int Index=0; Index < _SpecialCharactersLookup.Length/2; Index++)
			{
				_SpecialCharactersDisplayList[Index] = _SpecialCharactersLookup[Index, 1];
			}

			// Set default values
			_DeleteType = DeleteType.Spaces;
			_DeleteString = "";
			// 32 is the space character.
			_CharASCIICode = 32;
			// Must be one of the lookup patterns; this is the row for keeping numbers and letters.
			_SpecialCharacters = "[^0-9a-zA-Z]";
			_DeletePositionPatternStart = "";
			_DeletePositionPatternEnd = "";
			_IgnoreCase = true;
			_OccurenceNumber = 1;
		}

		//--------------------------------------------------------------------

		//---------------------//
		// Override properties //
		//---------------------//
		public override void SetCultureDependencies(ResourceManager rm, CultureInfo cult)
		{
			// Culture dependent properties
			base.SetCultureDependencies(rm, cult);
			// _DisplayName feeds propDisplayName and the start of the summary built by
			// DisplaySerializeAttributes.
			_DisplayName = rm.GetString("txtIDtxtActionDoDelete", cult);
		}

		//--------------------------------------------------------------------

		public override string SerializeAttributes()
		{
			string Result;

			// The fields go out in a fixed order, each ended by ';'. UnSerializeAttributes reads
			// them back in this same order, so both methods must change together. The text fields
			// and the char are escaped, because the reader splits on the first ';'.
			Result = base.SerializeAttributes() +
				EscapeField(_DeleteString) + ";" +
				EscapeField(Convert.ToString(Convert.ToChar(_CharASCIICode))) +  ";" +
				_SpecialCharacters + ";" +
				System.Enum.GetName(typeof(DeleteType), _DeleteType) + ";" +
				System.Enum.GetName(typeof(DeletePositionType), _DeletePositionType) + ";" +
				System.Enum.GetName(typeof(DeleteOccurenceType), _DeleteOccurenceType) + ";" +
				EscapeField(_DeletePositionPatternStart) + ";" +
				EscapeField(_DeletePositionPatternEnd) + ";" +
				Convert.ToString(_DeletePositionIndexStart) + ";" +
				Convert.ToString(_DeletePositionIndexEnd) + ";" +
				Convert.ToString(_IgnoreCase) + ";" +
				Convert.ToString(_OccurenceNumber) + ";";

			return Result;
		}

		//--------------------------------------------------------------------

		public override bool UnSerializeAttributes(ref string Attributes)
		{
			// The base call strips the leading name field first; a record the base rejects sets no
			// field here.
			if(!base.UnSerializeAttributes(ref Attributes))
				return false;
			/////////////////
			_DeleteString = UnEscapeField(Attributes.Substring(0,Attributes.IndexOf(";")));
			Attributes = Attributes.Remove(0,Attributes.IndexOf(";") + 1);

			_CharASCIICode = (byte)Convert.ToChar(UnEscapeField(Attributes.Substring(0,Attributes.IndexOf(";"))));
			Attributes = Attributes.Remove(0,Attributes.IndexOf(";") + 1);

			_SpecialCharacters = Attributes.Substring(0,Attributes.IndexOf(";"));
			Attributes = Attributes.Remove(0,Attributes.IndexOf(";") + 1);

			// Enum names are parsed ignoring case, matching the Enum.GetName output of
			// SerializeAttributes.
			_DeleteType = (DeleteType) System.Enum.Parse(typeof(DeleteType), Attributes.Substring(0,Attributes.IndexOf(";")), true);
			Attributes = Attributes.Remove(0,Attributes.IndexOf(";") + 1);

			_DeletePositionType = (DeletePositionType) System.Enum.Parse(typeof(DeletePositionType), Attributes.Substring(0,Attributes.IndexOf(";")), true);
			Attributes = Attributes.Remove(0,Attributes.IndexOf(";") + 1);
			
			_DeleteOccurenceType = (DeleteOccurenceType) System.Enum.Parse(typeof(DeleteOccurenceType), Attributes.Substring(0,Attributes.IndexOf(";")), true);
			Attributes = Attributes.Remove(0,Attributes.IndexOf(";") + 1);

			_DeletePositionPatternStart = UnEscapeField(Attributes.Substring(0,Attributes.IndexOf(";")));
			Attributes = Attributes.Remove(0,Attributes.IndexOf(";") + 1);

			_DeletePositionPatternEnd = UnEscapeField(Attributes.Substring(0,Attributes.IndexOf(";")));
			Attributes = Attributes.Remove(0,Attributes.IndexOf(";") + 1);
			
			_DeletePositionIndexStart = Convert.ToInt32(Attributes.Substring(0,Attributes.IndexOf(";")));
			Attributes = Attributes.Remove(0,Attributes.IndexOf(";") + 1);

			_DeletePositionIndexEnd = Convert.ToInt32(Attributes.Substring(0,Attributes.IndexOf(";")));
			Attributes = Attributes.Remove(0,Attributes.IndexOf(";") + 1);

			_IgnoreCase = Convert.ToBoolean(Attributes.Substring(0,Attributes.IndexOf(";")));
			Attributes = Attributes.Remove(0,Attributes.IndexOf(";") + 1);

			_OccurenceNumber = Convert.ToInt32(Attributes.Substring(0,Attributes.IndexOf(";")));
			Attributes = Attributes.Remove(0,Attributes.IndexOf(";") + 1);
			// Whatever follows the last field stays in Attributes for the caller.
			return true;
		}

		//--------------------------------------------------------------------

		public override string DisplaySerializeAttributes()
		{
			// Builds a readable summary for the UI. The position parts show only the patterns or
			// indexes that the chosen position type uses, and the resource strings come from the
			// static _ResourceManager and _Culture, which must be set first.
			string _PositionStart = "";
			string _PositionEnd = "";
			string _TimesString;
			string _DeletingStringFormat;
			switch(_DeletePositionType)
			{
				case DeletePositionType.Everywhere:
					_PositionStart = "";
					_PositionEnd = "";
					break;

				case DeletePositionType.AfterFirstPattern:
				case DeletePositionType.AfterLastPattern:
					_PositionStart = " " + _ResourceManager.GetString("txtID_FindStartPattern", _Culture) + " '" + _DeletePositionPatternStart + "'";
					_PositionEnd = "";
					break;

				case DeletePositionType.AfterPosition:
					_PositionStart = " " + _ResourceManager.GetString("txtID_FindStartPosition", _Culture) + " =" + _DeletePositionIndexStart.ToString();
					_PositionEnd = "";
					break;

				case DeletePositionType.BeforeFistPattern:
				case DeletePositionType.BeforeLastPattern:
					_PositionStart = "";
					_PositionEnd =" " + _ResourceManager.GetString("txtID_FindEndPattern", _Culture) + " '" + _DeletePositionPatternEnd + "'";
					break;
				
				case DeletePositionType.BeforePosition:
					_PositionStart = "";
					_PositionEnd = " " + _ResourceManager.GetString("txtID_FindEndPosition", _Culture) + " =" + _DeletePositionIndexEnd.ToString();
					break;

				case DeletePositionType.BetweenPositions:
					_PositionStart = " " + _ResourceManager.GetString("txtID_FindStartPosition", _Culture) + " =" + _DeletePositionIndexStart.ToString();
					_PositionEnd = " " + _ResourceManager.GetString("txtID_FindEndPosition", _Culture) + " =" + _DeletePositionIndexEnd.ToString();
					break;
				
				case DeletePositionType.BetweenTwoFirstPatterns:
				case DeletePositionType.BetweenFirstAndLastPatterns:
					_PositionStart = " " + _ResourceManager.GetString("txtID_FindStartPattern", _Culture) + " '" + _DeletePositionPatternStart + "'";
					_PositionEnd =" " + _ResourceManager.GetString("txtID_FindEndPattern", _Culture) + " '" + _DeletePositionPatternEnd + "'";
					break;
				
				case DeletePositionType.BetweenFirstPatternAndPosition:
				case DeletePositionType.BetweenLastPatternAndPosition:
					_PositionStart = " " + _ResourceManager.GetString("txtID_FindStartPattern", _Culture) + " '" + _DeletePositionPatternStart + "'";
					_PositionEnd = " " + _ResourceManager.GetString("txtID_FindEndPosition", _Culture) + " =" + _DeletePositionIndexEnd.ToString();
					break;
				
				case DeletePositionType.BetweenPositionAndFirstPattern:
				case DeletePositionType.BetweenPositionAndLastPattern:
					_PositionStart = " " + _ResourceManager.GetString("txtID_FindStartPosition", _Culture) + " =" + _DeletePositionIndexStart.ToString();
					_PositionEnd =" " + _ResourceManager.GetString("txtID_FindEndPattern", _Culture) + " '" + _DeletePositionPatternEnd + "'";
					break;

			}
			
			// The count appears only for the two types that read _OccurenceNumber.
			if (_DeleteOccurenceType == DeleteOccurenceType.nFirstOccurence || _DeleteOccurenceType == DeleteOccurenceType.nLastOccurence)
			{
				_TimesString = ", " +  _OccurenceNumber.ToString() + " " + _ResourceManager.GetString("txtID_Times", _Culture);
			}
			else
			{
				_TimesString = "";
			}

			_DeletingStringFormat = "";

			switch(_DeleteType)
			{
				case DeleteType.CharASCIICode:
					// Shows the byte as a number, so a space appears as '32'.
					_DeletingStringFormat = " '" + Convert.ToString(_CharASCIICode) +"'"; 
					break;

				case DeleteType.String:
					_DeletingStringFormat = " '" + _DeleteString +"'"; 
					break;

				case DeleteType.SpecialCharacters:
					int Index = 0;
					// Finds the row whose pattern is the stored one, to show its display text in
					// place of the regex.
					for (;_SpecialCharactersLookup[Index, 0] != _SpecialCharacters; Index ++);
					_DeletingStringFormat = " '" + _SpecialCharactersLookup[Index, 1] + "'";
					break;
			}

			string _DisplayCase;

			if (_IgnoreCase)
			{
				_DisplayCase = " " + _ResourceManager.GetString("txtID_IgnoreCase", _Culture);
			}
			else
			{
				_DisplayCase = "";
			}

			return base.DisplaySerializeAttributes() + 
				" " + _ResourceManager.GetString("txtID_WithParameters", _Culture) + ",  <" +
				 System.Enum.GetName(typeof(DeleteType), _DeleteType) +
				">" + _DeletingStringFormat + 
			    " " + _ResourceManager.GetString("txtID_AtPosition", _Culture) + 
				" '" + System.Enum.GetName(typeof(DeletePositionType), _DeletePositionType) + 
				"'" + _PositionStart + _PositionEnd +
				" " + _ResourceManager.GetString("txtID_And", _Culture) +
				" '" + System.Enum.GetName(typeof(DeleteOccurenceType), _DeleteOccurenceType) + 
				"'" + _TimesString +
				" ," + _DisplayCase;
		}
		
		//--------------------------------------------------------------------

		public override BaseAction Clone()
		{
			// base.Clone creates the object with Activator.CreateInstance(GetType()), so it is an
			// ActionDelete and the cast holds; each field of this class is then copied over.
			ActionDelete NewAction = (ActionDelete) base.Clone();
			NewAction._DeleteString = _DeleteString;
			NewAction._CharASCIICode = _CharASCIICode;
			NewAction._SpecialCharacters = _SpecialCharacters;
			NewAction._DeleteType = _DeleteType;
			
			NewAction._DeletePositionType = _DeletePositionType;
			NewAction._DeleteOccurenceType = _DeleteOccurenceType;
			NewAction._DeletePositionPatternStart = _DeletePositionPatternStart;
			NewAction._DeletePositionPatternEnd = _DeletePositionPatternEnd;
			NewAction._DeletePositionIndexStart = _DeletePositionIndexStart ;
			NewAction._DeletePositionIndexEnd = _DeletePositionIndexEnd ;

			NewAction._IgnoreCase = _IgnoreCase;
			NewAction._OccurenceNumber = _OccurenceNumber;
			return NewAction;
		}
		
		//--------------------------------------------------------------------

		// Main Execution function
		public override bool Execute(ref string Name)
		{

			// Every regex-based type funnels through ParseSubString, which reads the position,
			// occurrence and case settings from the fields.
			ParsingDeleteDelegate _PDD = new ParsingDeleteDelegate(ParseSubString);

			switch(_DeleteType)
			{
					// Extension
				case DeleteType.Extension:
					// Drops the last '.' and what follows it, so "a.b.txt" becomes "a.b"; any
					// directory part of Name is dropped too.
					Name = Path.GetFileNameWithoutExtension(Name);
					break;
					// String 
				case DeleteType.String:
					// _DeleteString reaches Regex as a pattern, so any regex symbols in it act as
					// regex symbols and are not matched as plain text.
					_PDD(ref Name, _DeleteString);
					break;
					// CharASCIICode
				case DeleteType.CharASCIICode:
					_PDD(ref Name, Regex.Escape(Convert.ToString(Convert.ToChar(_CharASCIICode))));
					break;
					// Spaces
				case DeleteType.Spaces:
					_PDD(ref Name, " ");
					break;
					// Special Characters 
				case DeleteType.SpecialCharacters:
					_PDD(ref Name, _SpecialCharacters);
					break;
					// Redundant Spaces
				case DeleteType.RedundantSpaces:
					// Each run of two or more spaces is removed whole, so "a   b" becomes "ab".
					_PDD(ref Name, "[ ]{2,}");
					break;
					// Trim
				case DeleteType.Trim:
					Name = Name.Trim();
					break;
				case DeleteType.All:
					Name = "";
					break;
			}

			// The base name check runs after every delete type, including All, and its result
			// decides the return value.
			if (!base.Execute(ref Name))
				return false;

			return true;
		}

		//--------------------------------------------------------------------

		//------------------//
		// Helper functions //
		//------------------//
		#region class SpecialCharactersConverter : StringConverter
		public class SpecialCharactersConverter : StringConverter
		{
			/// <summary>
			/// Together with GetStandardValuesExclusive, the grid shows a closed drop-down of the
			/// display texts; the property setter maps the chosen text back to its pattern.
			/// </summary>
			public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
			{
				// true means show a combobox
				return true;
			}

			public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
			{
				// true will limit to list. false will show the list, 
				// but allow free-form entry
				return true;
			}
		
			public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
			{
				return new StandardValuesCollection(_SpecialCharactersDisplayList);
			}
		}
		#endregion
		//--------------------------------------------------------------------
		// Provide attributes depending on _DeleteType action. DisplaySpecialCharactersList
		// is only displayed if _DeleteType = SpecialCharacters, DisplayString is only 
		// displayed if _DeleteType = String and DisplayCharASCIICode is only displayed if 
		// _DeleteType = CharASCIICode
		public void DynamicPropertyAttributesProvider(PropertyAttributes attributes) 
		{ 
			// The cases match the property names as strings, so renaming one of those properties
			// means changing its case here as well.
			switch (attributes.Name) 
			{ 
				case "propDeleteString": 
					attributes.IsBrowsable = (_DeleteType == DeleteType.String); 
					break; 
				case "propDeleteCharASCIICode":
					attributes.IsBrowsable = (_DeleteType == DeleteType.CharASCIICode); 
					break;
				case "propDeleteSpecialCharacters":
				    attributes.IsBrowsable = (_DeleteType == DeleteType.SpecialCharacters); 
				    break; 
			} 
		} 
		//--------------------------------------------------------------------

		/// <summary>
		/// The index just after the start pattern found at PatternIndex. A pattern that the name
		/// does not hold gives the name's length, past its end.
		/// </summary>
		private int AfterStartPattern(string NameValue, int PatternIndex)
		{
			if (PatternIndex < 0)
				return NameValue.Length;
			// For "abc_def" with start pattern "_", index 3 gives 4, the first character after the
			// pattern. An empty pattern is found at 0, so the range then starts at the beginning.
			return PatternIndex + _DeletePositionPatternStart.Length;
		}

		private void ParseSubString(ref string NameValue, string ValueToDelete)
		{
			int 
				StartIndex = 0,
				EndIndex = 0,
				NameValueLength = 0;

			// The last valid index, and the inclusive end of the full range; for an empty name it
			// is -1, so the start check below returns and the name stays empty.
			NameValueLength = NameValue.Length -1;

			// Pattern searches use this comparison and the deletion regex uses the matching
			// IgnoreCase option, so both follow the same case rule.
			StringComparison SC;
			if (_IgnoreCase)
			{
				SC = StringComparison.InvariantCultureIgnoreCase;
			}
			else
			{
				SC = StringComparison.InvariantCulture;
			}

			switch(_DeletePositionType)
			{
					// AfterFirstPattern 
				case DeletePositionType.AfterFirstPattern:
						
					// When the pattern is missing, StartIndex is past the end of the name.
					StartIndex = AfterStartPattern(NameValue, NameValue.IndexOf(_DeletePositionPatternStart, SC));
					// For "abc_def_ghi" with start pattern "_", the range runs from 4 to 10, which
					// is "def_ghi".
					EndIndex = NameValueLength;
					break;
					
					// AfterLastPattern 
				case DeletePositionType.AfterLastPattern:
						
					StartIndex = AfterStartPattern(NameValue, NameValue.LastIndexOf(_DeletePositionPatternStart,SC));
					EndIndex = NameValueLength;
					break;
					
					// AfterPosition 
				case DeletePositionType.AfterPosition:
					StartIndex =_DeletePositionIndexStart;
					EndIndex = NameValueLength;
					break;

					// BeforeFistPattern 
				case DeletePositionType.BeforeFistPattern:
					StartIndex = 0;
					// EndIndex is inclusive, so it stops just before the pattern. A missing pattern
					// gives -2, an empty range.
					EndIndex = NameValue.IndexOf(_DeletePositionPatternEnd, SC) - 1;
					break;

					// BeforeLastPattern 
				case DeletePositionType.BeforeLastPattern:
					StartIndex = 0;
					EndIndex = NameValue.LastIndexOf(_DeletePositionPatternEnd, SC) - 1;
					break;

					// BeforePosition 
				case DeletePositionType.BeforePosition:
					StartIndex =0;
					// The index is used as given and may run past the name; the clamp below limits
					// it to the last character.
					EndIndex = _DeletePositionIndexEnd;
					break;

					// BetweenFirstPatternAndPosition
				case DeletePositionType.BetweenFirstPatternAndPosition:
					StartIndex = AfterStartPattern(NameValue, NameValue.IndexOf(_DeletePositionPatternStart, SC));
					EndIndex = _DeletePositionIndexEnd;
					break;
					
					// BetweenLastPatternAndPosition
				case DeletePositionType.BetweenLastPatternAndPosition:
					StartIndex = AfterStartPattern(NameValue, NameValue.LastIndexOf(_DeletePositionPatternStart, SC));
					EndIndex = _DeletePositionIndexEnd;
					break;
					
					// BetweenPositionAndFirstPattern
				case DeletePositionType.BetweenPositionAndFirstPattern:
					StartIndex =  _DeletePositionIndexStart;
					EndIndex = NameValue.IndexOf(_DeletePositionPatternEnd, SC) - 1;
					break;
					
					// BetweenPositionAndLastPattern
				case DeletePositionType.BetweenPositionAndLastPattern:
					StartIndex =_DeletePositionIndexStart;
					EndIndex = NameValue.LastIndexOf(_DeletePositionPatternEnd, SC) - 1;
					break;
					
					// BetweenPositions 
				case DeletePositionType.BetweenPositions:
					StartIndex =_DeletePositionIndexStart;
					EndIndex = _DeletePositionIndexEnd;
					break;
					
					// BetweenFirstAndLastPatterns 
				case DeletePositionType.BetweenFirstAndLastPatterns:
					// For "a_b_c" with "_" at both ends, the range runs from 2 to 2, which is "b".
					StartIndex = AfterStartPattern(NameValue, NameValue.IndexOf(_DeletePositionPatternStart, SC));
					EndIndex = NameValue.LastIndexOf(_DeletePositionPatternEnd, SC) - 1;
					break;

					// BetweenTwoFirstPatterns 
				case DeletePositionType.BetweenTwoFirstPatterns:
					StartIndex = AfterStartPattern(NameValue, NameValue.IndexOf(_DeletePositionPatternStart, SC));
					EndIndex = NameValue.IndexOf(_DeletePositionPatternEnd, SC) - 1;
					break;
					
					// Everywhere 
				case DeletePositionType.Everywhere:
					StartIndex = 0;
					EndIndex = NameValueLength;
					break;

			}
			
			// A range that starts past the end of the name or past its own end is empty, and the
			// name stays as it is. The clamp keeps Substring inside the string.
			if (StartIndex > NameValueLength) 
				return;

			if (StartIndex > EndIndex)
				return;

			if (EndIndex > NameValueLength) 
				EndIndex = NameValueLength;

			// Length from two inclusive ends: start 4 and end 10 give 7 characters.
			string _SubString = NameValue.Substring(StartIndex, EndIndex - StartIndex +1);

			RegexOptions _RegexOptions;
			if (_IgnoreCase)
			{
				_RegexOptions = RegexOptions.IgnoreCase;
			}
			else
			{
				_RegexOptions = RegexOptions.None;
			}
			
			switch(_DeleteOccurenceType)
			{
					// AllOccurence
				case DeleteOccurenceType.AllOccurence:
					// A new Regex is built from ValueToDelete on each call, using the case option
					// chosen above.
					Regex _AllOccurenceRegex = new Regex(ValueToDelete, _RegexOptions);
					_SubString = _AllOccurenceRegex.Replace(_SubString, ""); 
					break;
					
					// FirstOccurence
				case DeleteOccurenceType.FirstOccurence:
					Regex _FirstOccurenceRegex = new Regex(ValueToDelete, _RegexOptions);
					_SubString = _FirstOccurenceRegex.Replace(_SubString, "", 1);
					break;

					// LastOccurence
				case DeleteOccurenceType.LastOccurence:
					// Right to left with a count of 1 removes only the last match, so "a_b_c" with
					// "_" becomes "a_bc".
					Regex _LastOccurenceRegex = new Regex(ValueToDelete, _RegexOptions | RegexOptions.RightToLeft);
					_SubString = _LastOccurenceRegex.Replace(_SubString, "", 1);
					break;
	
					// nFirstOccurence	
				case DeleteOccurenceType.nFirstOccurence:
					Regex _nFirstOccurenceRegex = new Regex(ValueToDelete, _RegexOptions);
					// The first _OccurenceNumber matches go; with a count of 2, "a_b_c_d" becomes
					// "abc_d".
					_SubString = _nFirstOccurenceRegex.Replace(_SubString, "", _OccurenceNumber);
					break;
		
					// nLastOccurence
				case DeleteOccurenceType.nLastOccurence:
					Regex _nLastOccurenceRegex = new Regex(ValueToDelete, _RegexOptions | RegexOptions.RightToLeft);
					// The last _OccurenceNumber matches go; with a count of 2, "a_b_c_d" becomes
					// "a_bcd".
					_SubString = _nLastOccurenceRegex.Replace(_SubString, "", _OccurenceNumber);
					break;
				}
			// The text before the range and after it is kept as it was. For "abc_def_ghi",
			// AfterFirstPattern "_" and deleting "_" everywhere in the range, the result is
			// "abc_defghi".
			NameValue = NameValue.Substring(0, StartIndex) + _SubString + NameValue.Substring(EndIndex + 1);
			
		}


		//--------------------------------------------------------------------

		//-------------------------------//
		// Manual acces properties 		 //
		//-------------------------------//

		#region Delete
		[Category("General")]
		public DeleteType propDelete
		{
			get{return _DeleteType;} 
			set{_DeleteType = value;}
		}

		[Category("General")]
		[PropertyOrder(2)]
		[PropertyAttributesProvider("DynamicPropertyAttributesProvider")]
		public string propDeleteString
		{
			get{return _DeleteString;} 
			set{_DeleteString = value;}
		}

		[PropertyAttributesProvider("DynamicPropertyAttributesProvider")]
		[Category("General")]
		[PropertyOrder(3)]
		public Byte propDeleteCharASCIICode
		{
			get{return _CharASCIICode;} 
			set{_CharASCIICode = value;}
		}

		[PropertyAttributesProvider("DynamicPropertyAttributesProvider")]
		[Category("General")]
		[PropertyOrder(4)]
		[TypeConverter(typeof(SpecialCharactersConverter))]
		public string propDeleteSpecialCharacters
		{
			// The getter and setter translate between the stored pattern (column 0) and the
			// display text (column 1), so the grid works only with the display texts.
			get
			{
				int Index = 0;
				for (;_SpecialCharactersLookup[Index, 0] != _SpecialCharacters; Index ++);
				{
					return _SpecialCharactersLookup[Index, 1];
				}
			} 
			
			set
			{
				int Index = 0;
				// Searches the display-text column for the chosen value and stores the pattern in
				// that row.
				for (;_SpecialCharactersLookup[Index,1] != value; Index++);
				_SpecialCharacters = _SpecialCharactersLookup[Index, 0];
			}
		}
		#endregion
		//--------------------------------------------------------------------

		#region Position
		[Category("Position")]
		public DeletePositionType propDeletePositionType
		{
			get{return _DeletePositionType;} 
			set{_DeletePositionType = value;}
		}
		

		[Category("Position")]
		public string propDeletePositionPatternStart
		{
			get{return _DeletePositionPatternStart;} 
			set{_DeletePositionPatternStart = value;}
		}

		[Category("Position")]
		public string propDeletePositionPatternEnd
		{
			get{return _DeletePositionPatternEnd;} 
			set{_DeletePositionPatternEnd = value;}
		}

		[Category("Position")]
		public int propDeletePositionIndexStart
		{
			get{return _DeletePositionIndexStart;} 
			set{_DeletePositionIndexStart = value;}
		}

		[Category("Position")]
		public int propDeletePositionIndexEnd
		{
			get{return _DeletePositionIndexEnd;} 
			set{_DeletePositionIndexEnd = value;}
		}

		[Category("Position")]
		public bool propDeleteIgnoreCase
		{
			get{return _IgnoreCase;} 
			set{_IgnoreCase = value;}
		}
		#endregion
		//--------------------------------------------------------------------

		#region Occurence
		[Category("Occurence")]
		public DeleteOccurenceType propDeleteOccurenceType
		{
			get{return _DeleteOccurenceType;} 
			set{_DeleteOccurenceType = value;}
		}

		[Category("Occurence")]
		public int propDeleteOccurenceNumber
		{
			get{return _OccurenceNumber;} 
			set{_OccurenceNumber = value;}
		}
		#endregion
		//--------------------------------------------------------------------
	}
}
