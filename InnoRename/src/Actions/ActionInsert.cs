/*
 * Inserts one piece of text into a file name: the current time, a fixed date, a number, a running
 * counter, a fixed string, an extension or a single character. The text goes at the start, the
 * middle, the end or a given index. Settings are edited in a property grid, where the provider
 * method shows only the properties that feed the chosen insert type. Two string converters limit
 * the format choices to sample texts from static lookup tables. Settings persist as ';'-terminated
 * fields written and read in one fixed order. Init resets the counter, and each Counter Execute
 * advances it, so the counter runs across the names of one batch.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.ComponentModel;

using FormsUtils;

namespace Actions
{
	/// <summary>
	/// Subclasses can reuse the insert logic by setting the protected _InsertType and _String
	/// before the base Execute runs.
	/// </summary>
	[TypeConverter(typeof(PropertiesDeluxeTypeConverter))] 
	public class ActionInsert: BaseAction
	{
		#region Class Enumerations 

		/// <summary>
		/// Middle inserts at Name.Length/2, and CustomPosition inserts at _CustomPositionIndex.
		/// </summary>
		public enum InsertPositionType {Beginning, Middle, End, CustomPosition}
		/// <summary>
		/// An Extension insert always goes at the end, whatever position is chosen.
		/// </summary>
		public enum InsertType {DateTimeNow, DateTime, Number, Counter, String, Extension, CharASCIICode}

		#endregion Class Enumerations

		#region Class Fields

		/// <summary>
		/// Protected so a subclass can fix the kind, as the MP3 tag action sets it to String.
		/// </summary>
		protected InsertType _InsertType =  InsertType.String;
		InsertPositionType _PositionKind;
		/// <summary>
		/// Used only when the position is CustomPosition; an index past the end of the name is
		/// clamped in Execute.
		/// </summary>
		int _CustomPositionIndex;

		DateTime _Date = DateTime.Now;
        /// <summary>
        /// Holds the .NET format string from column 0 of the lookup, not the sample shown to the
        /// user, and starts as the first row. The static constructor runs before any instance
        /// exists, so the table is already filled when this initializer reads it.
        /// </summary>
        string _DateTimeFormat = _DateTimeFormatLookup[0, 0];

		int _Number;

		int _CounterStart;
		int _CounterEnd = 100;
		int _CounterStep = 1;
		/// <summary>
		/// Holds the numeric format string from column 0 of the counter lookup and starts as the
		/// first row, "d".
		/// </summary>
		string _CounterFormat = _CounterFormatLookup[0, 0];
		/// <summary>
		/// This running value is neither serialized nor cloned. Init sets it to _CounterStart, and
		/// each Counter Execute moves it by _CounterStep, bounded by _CounterEnd.
		/// </summary>
		int _CounterValue;

		protected string _String = "";

		/// <summary>
		/// Code of the single character inserted for CharASCIICode; being a byte, it ranges from 0
		/// to 255.
		/// </summary>
		byte _CharASCIICode = 64;
		private string _Extension = "";

        /// <summary>
        /// Each row has two columns: a format string and a sample of its output, which the user
        /// sees instead of the format.
        /// </summary>
        private static string[,] _DateTimeFormatLookup;

        private static string[,] _CounterFormatLookup;

        /// <summary>
        /// Column 1 of each lookup, copied into a flat array that feeds the grid's drop-down lists.
        /// </summary>
        private static string[] _DateTimeFormatDisplayList;

        private static string[] _CounterFormatDisplayList;

		#endregion Class Fields

		#region CTor

		/// <summary>
		/// Fills both lookup tables once, before any instance is built or any static member is
		/// used.
		/// </summary>
		static ActionInsert()
		{
            ActionInsert._DateTimeFormatLookup = new string[,] { { @"HH\hmm\m", "16h32m" }, { @"HH\hmm\mss\s", "16h32m32s" }, { "dd-MM-yyyy", "08-17-2000" }, { @"dd-MM-yyyy HH\hmm\m", "08-17-2000 16h32m" }, { @"dd-MM-yyyy HH\hmm\mss\s", "08-17-2000 16h32m32s" }, { @"yyyy-MM-ddTHH\hmm\mss\s", "2000-08-17T16h32m32s" }, { "y", "august, 2000" }, { "m", "august 17" }, { @"ddd, MMM d \'yy", "thu, aug 17 '00" }, { "dddd, MMMM dd", "thursday, august 17" }, { "dddd, MMMM dd, yyyy", "thursday, august 17, 2000" }, { @"dddd, MMMM dd, yyyy HH\hmm\m", "thursday, august 17, 2000 16h32m" }, { @"dddd, MMMM dd, yyyy HH\hmm\mss\s", "thursday, august 17, 2000 16h32m32s" }, { @"ddd, dd MMM yyyy HH\hmm\mss\s G\MT", "thu, 17 aug 2000 23h32m32s GMT" }, { "M/yy", "8-00" }, { "dd-MM-yy", "17-08-00" } };
            ActionInsert._CounterFormatLookup = new string[,] { { "d", "Decimal number" }, { "d1", "1" }, { "d2", "01" }, { "d3", "001" }, { "d4", "0001" }, { "d5", "00001" }, { "d6", "000001" }, { "d7", "0000001" }, { "x", "Hexadecimal lower case" }, { "X", "Hexadecimal upper case" }, { "x1", "a" }, { "x2", "3a" }, { "x3", "03a" }, { "x4", "003a" }, { "x5", "0003a" }, { "x6", "00003a" }, { "x7", "000003a" }, { "X1", "A" }, { "X2", "3A" }, { "X3", "03A" }, { "X4", "003A" }, { "X5", "0003A" }, { "X6", "00003A" }, { "X7", "000003A" }, { "0,0", "1,000 Thousand separator" }, { "0-0", "1-3" }, { "0-0-0", "1-3-5" }, { "0-0-0-0", "0-1-3-5" }, { "0-0-0-0-0", "0-0-1-3-5" }, { "00-00", "01-03" }, { "00-00-00", "01-03-05" }, { "00-00-00-00", "00-01-03-05" }, { "00-00-00-00-00", "00-00-10-30-05" }, { "000-000", "001-003" }, { "000-000-000", "001-003-005" }, { "000-000-000-000", "000-001-003-005" } };
		}

		/// <summary>
		/// Rebuilds the two display lists from the lookups. Length of a two-dimensional array
		/// counts every cell, so Length / 2 is the row count: 16 date rows of 2 cells give 32 / 2 =
		/// 16 entries.
		/// </summary>
		public ActionInsert()
		{
            _DateTimeFormatDisplayList = new string[_DateTimeFormatLookup.Length / 2];
            for (int i = 0; i < _DateTimeFormatLookup.Length / 2; i++)
                _DateTimeFormatDisplayList[i] = _DateTimeFormatLookup[i, 1];

            _CounterFormatDisplayList = new string[_CounterFormatLookup.Length / 2];
            for (int i = 0; i < _CounterFormatLookup.Length / 2; i++)
                _CounterFormatDisplayList[i] = _CounterFormatLookup[i, 1];
		}

		#endregion CTor

		#region Overrides

		/// <summary>
		/// Calls the base first, then replaces the display name with this action's localized name
		/// from the resource manager.
		/// </summary>
		public override void SetCultureDependencies(System.Resources.ResourceManager rm, System.Globalization.CultureInfo cult)
		{
			base.SetCultureDependencies (rm, cult);
			_DisplayName = rm.GetString ("txtIDtxtActionDoInsert", cult);
		}

        /// <summary>
        /// The date is written with DateTime.ToString() in the current culture and read back with
        /// Convert.ToDateTime, which also uses the current culture. The char is stored as the
        /// character itself, not as its number. These fields follow the base fields, so a subclass
        /// can append its own after them.
        /// </summary>
        public override string SerializeAttributes()
        {
            // Field order here must match UnSerializeAttributes exactly, and each field ends with
            // ';'. The text fields and the char are escaped, so a ';' in them does not end them.
            return (base.SerializeAttributes() + Enum.GetName(typeof(InsertType), _InsertType) + ";" + _Date.ToString() + ";" + _DateTimeFormat + ";" + Enum.GetName(typeof(InsertPositionType), _PositionKind) + ";" + Convert.ToString(_CustomPositionIndex) + ";" + Convert.ToString(_Number) + ";" + Convert.ToString(_CounterStart) + ";" + Convert.ToString(_CounterEnd) + ";" + Convert.ToString(_CounterStep) + ";" + _CounterFormat + ";" + EscapeField(_String) + ";" + EscapeField(Convert.ToString(Convert.ToChar(_CharASCIICode))) + ";" + EscapeField(_Extension) + ";");
        }

		/// <summary>
		/// Reads the fields in the order SerializeAttributes writes them, cutting each field and
		/// its ';' off the front of Attributes. The ref string is left holding whatever follows, so
		/// a subclass can go on to read its own fields. Returns false only when the base read
		/// fails.
		/// </summary>
		public override bool UnSerializeAttributes (ref string Attributes)
		{
			if (!base.UnSerializeAttributes(ref Attributes))
				return false;
			// Enum names are parsed ignoring case.
			_InsertType = (InsertType)Enum.Parse(typeof(InsertType), Attributes.Substring(0,Attributes.IndexOf(";")), true);
			Attributes = Attributes.Remove(0,(Attributes.IndexOf(";")+1));
			_Date = Convert.ToDateTime(Attributes.Substring(0,Attributes.IndexOf(";")));
			Attributes = Attributes.Remove(0,(Attributes.IndexOf(";")+1));
			_DateTimeFormat = Attributes.Substring(0,Attributes.IndexOf(";"));
			Attributes = Attributes.Remove(0,(Attributes.IndexOf(";")+1));
			_PositionKind = (InsertPositionType)Enum.Parse(typeof(InsertPositionType), Attributes.Substring(0,Attributes.IndexOf(";")), true);
			Attributes = Attributes.Remove(0,(Attributes.IndexOf(";")+1));
			_CustomPositionIndex = Convert.ToInt32(Attributes.Substring(0,Attributes.IndexOf(";")));
			Attributes = Attributes.Remove(0,(Attributes.IndexOf(";")+1));
			_Number = Convert.ToInt32(Attributes.Substring(0,Attributes.IndexOf(";")));
			Attributes = Attributes.Remove(0,(Attributes.IndexOf(";")+1));
			_CounterStart = Convert.ToInt32(Attributes.Substring(0,Attributes.IndexOf(";")));
			Attributes = Attributes.Remove(0,(Attributes.IndexOf(";")+1));
			_CounterEnd = Convert.ToInt32(Attributes.Substring(0,Attributes.IndexOf(";")));
			Attributes = Attributes.Remove(0,(Attributes.IndexOf(";")+1));
			_CounterStep = Convert.ToInt32(Attributes.Substring(0,Attributes.IndexOf(";")));
			Attributes = Attributes.Remove(0,(Attributes.IndexOf(";")+1));
			_CounterFormat = Attributes.Substring(0,Attributes.IndexOf(";"));
			Attributes = Attributes.Remove(0,(Attributes.IndexOf(";")+1));
			_String = UnEscapeField(Attributes.Substring(0,Attributes.IndexOf(";")));
			Attributes = Attributes.Remove(0,(Attributes.IndexOf(";")+1));
			// The unescaped text holds the stored character; the code of its first character is
			// cast back to the byte field.
			_CharASCIICode = (byte)Convert.ToChar(UnEscapeField(Attributes.Substring(0,Attributes.IndexOf(";")))[0]);
			Attributes = Attributes.Remove(0,(Attributes.IndexOf(";")+1));
			_Extension = UnEscapeField(Attributes.Substring(0,Attributes.IndexOf(";")));
			Attributes = Attributes.Remove(0,(Attributes.IndexOf(";")+1));
			return true;
		}
		
		/// <summary>
		/// Builds a readable summary from the insert type name, a type-specific part and the
		/// position in angle brackets. DateTimeNow has no case here, so its Options part stays
		/// empty. Only CustomPosition adds its index after the position.
		/// </summary>
		public override string DisplaySerializeAttributes ()
		{
            string Options = "";
			string GeneralParameters = "";
			// A local copy keeps the Extension override for display only, leaving the stored
			// position untouched.
			InsertPositionType PositionKind=_PositionKind;
			switch (_InsertType)
			{
				case (InsertType.DateTime):
                    // The stored format string formats the date, so the summary shows the exact
                    // text that would be inserted.
                    Options = " = '" + _Date.ToString(_DateTimeFormat) + "'";
					break;
				case (InsertType.Number):
                    Options = " = '" + _Number.ToString() + "'";
					break;
				case (InsertType.Counter):
                    Options = " " + _ResourceManager.GetString ("txtID_StartsAt", _Culture) + " '" + _CounterStart.ToString() + "' " + _ResourceManager.GetString ("txtID_Until", _Culture) + " '" + _CounterEnd.ToString() + "' " + _ResourceManager.GetString ("txtID_StepBy", _Culture) + " '" + _CounterStep.ToString() + "' " + _ResourceManager.GetString ("txtID_WithTheFormat", _Culture) + " '" + _CounterFormat + "'";
					break;
				case (InsertType.String):
                    Options = " = '" + _String + "'";
					break;
				case (InsertType.Extension):
					// Mirrors Execute, where an Extension always goes at the end.
					PositionKind = InsertPositionType.End;
                    Options = " = '." + _Extension + "'";
					break;
				case (InsertType.CharASCIICode):
                    Options = " = '" + _CharASCIICode.ToString() + "'";
					break;
			}
			switch (PositionKind)
			{
				case (InsertPositionType.CustomPosition):
					GeneralParameters = " = " + Convert.ToString(_CustomPositionIndex);
					break;
			}
            return (base.DisplaySerializeAttributes() + " " + _ResourceManager.GetString ("txtID_WithParameters", _Culture) + " '" + Enum.GetName(typeof(InsertType), _InsertType) + "' " + Options + " " + _ResourceManager.GetString ("txtID_AtPosition", _Culture) + " <" + Enum.GetName(typeof(InsertPositionType), PositionKind) + "> " + GeneralParameters);
		}

		/// <summary>
		/// Copies every setting onto the object returned by the base clone. The running counter is
		/// not copied, so the copy's counter comes from its own Init.
		/// </summary>
		public override BaseAction Clone()
		{
			ActionInsert _Clone = (ActionInsert)base.Clone();
			_Clone._InsertType = _InsertType;
			_Clone._Date = _Date;
			_Clone._DateTimeFormat = _DateTimeFormat;
			_Clone._PositionKind =_PositionKind;
			_Clone._CustomPositionIndex = _CustomPositionIndex;
			_Clone._Number = _Number;
			_Clone._CounterStart = _CounterStart;
			_Clone._CounterEnd = _CounterEnd;
			_Clone._CounterStep = _CounterStep;
			_Clone._CounterFormat = _CounterFormat;
			_Clone._String = _String;
			_Clone._CharASCIICode = _CharASCIICode;
			_Clone._Extension = _Extension;
			return _Clone;
		}

		/// <summary>
		/// Prepares the counter for a new run. A zero step becomes 1. An end lying behind the
		/// start, in the step's direction, is moved to the start: start 10, end 5 and step 1 give
		/// end 10, so every name gets 10.
		/// </summary>
		public override void Init()
		{
			base.Init();
			_CounterValue = _CounterStart;	
			if (_CounterStep==0) 
				_CounterStep = 1;
			if (_CounterStep>0 && _CounterStart>_CounterEnd)
				_CounterEnd = _CounterStart;
			if (_CounterStep<0 && _CounterStart<_CounterEnd)
				_CounterEnd = _CounterStart;
		}

		/// <summary>
		/// Builds the text for the insert type, then places it in Name by position, and finally
		/// passes Name to the base Execute, whose result is returned.
		/// </summary>
		public override bool Execute (ref string Name)
		{
			string TempString = string.Empty;
			InsertPositionType PositionKind=_PositionKind;
			switch (_InsertType)
			{
				case (InsertType.DateTimeNow): 
                {
					// The clock is read on each call, so names in one run can get different times.
					TempString = System.DateTime.Now.ToString(_DateTimeFormat);
					break;
				}
				case (InsertType.DateTime): 
                {
					TempString = _Date.ToString(_DateTimeFormat);
					break;
				}
				case (InsertType.Number): 
                {
					TempString = _Number.ToString();
					break;
				}
				case (InsertType.Counter): 
                {
					// The value is formatted before it is advanced. Once a step reaches or passes
					// the end, the counter is held at the end: start 0, end 3 and step 2 give 0,
					// 2, 3, 3, and so on. A negative step mirrors this with <=.
					TempString = _CounterValue.ToString(_CounterFormat);
					_CounterValue += _CounterStep;
					if (_CounterStep > 0 ? _CounterValue >= _CounterEnd : _CounterValue <= _CounterEnd)
						_CounterValue = _CounterEnd;
					break;
				}
				case (InsertType.String): 
                {
					TempString = _String;
					break;
				}
				case (InsertType.Extension): 
                {
					PositionKind = InsertPositionType.End;
					// A '.' is put before _Extension, and the position is forced to End.
					TempString = '.' + _Extension;
					break;
				}
				case (InsertType.CharASCIICode): 
                {
					// Appending the char to the empty string gives a one-character string made
					// from the byte's character code.
					TempString += Convert.ToChar(_CharASCIICode);
					break;
				}
			}
			switch (PositionKind)
			{
				case (InsertPositionType.Beginning):
					Name = TempString + Name;
					break;
				case (InsertPositionType.Middle):
					// Integer division rounds down, so a 5-character name gets the text at index
					// 2, after its second character.
					Name = Name.Insert((Name.Length/2),TempString);
					break;
				case (InsertPositionType.End):
					Name = Name + TempString;
					break;
				case (InsertPositionType.CustomPosition):
					int LocalCustomPositionIndex=_CustomPositionIndex;
					// An index past the end is clamped to the end, so the text is appended. A
					// negative index is not clamped.
					if (_CustomPositionIndex >= Name.Length)
						LocalCustomPositionIndex = Name.Length;
					Name = Name.Insert(LocalCustomPositionIndex,TempString);
					break;
			}
			if (!base.Execute (ref Name))
				return false;
			return true;
		}

		#endregion Overrides

		#region Public Methods

		#region Dynamic Property

		/// <summary>
		/// Named in each property's PropertyAttributesProvider attribute and called with that
		/// property's name to decide whether it is browsable. Only the properties that feed the
		/// chosen insert type are shown. The position pair is hidden for Extension, because Execute
		/// always places an extension at the end. It is virtual so a subclass can show a different
		/// set.
		/// </summary>
		public virtual void DynamicPropertyAttributesProvider (PropertyAttributes attributes)
		{
			switch (attributes.Name)
			{
				#region Provides Better Representation
				case ("propInsert"):
					attributes.IsBrowsable = true;
					break;
				case ("propInsertDateTime"):
					attributes.IsBrowsable = _InsertType==InsertType.DateTime;
					break;
				case ("propInsertDateTimeFormat"):
					// The format applies to both the fixed date and the current time.
					attributes.IsBrowsable = _InsertType==InsertType.DateTime || _InsertType==InsertType.DateTimeNow;
					break;
				case ("propInsertNumber"):
					attributes.IsBrowsable = _InsertType==InsertType.Number;
					break;
				case ("propInsertCounterStart"):
					attributes.IsBrowsable = _InsertType==InsertType.Counter;
					break;
				case ("propInsertCounterEnd"):
					attributes.IsBrowsable = _InsertType==InsertType.Counter;
					break;
				case ("propInsertCounterStep"):
					attributes.IsBrowsable = _InsertType==InsertType.Counter;
					break;
				case ("propInsertCounterFormat"):
					attributes.IsBrowsable = _InsertType==InsertType.Counter;
					break;
				case ("propInsertString"):
					attributes.IsBrowsable = _InsertType==InsertType.String;
					break;
				case ("propInsertCharASCIICode"):
					attributes.IsBrowsable = _InsertType==InsertType.CharASCIICode;
					break;
				case ("propInsertExtension"):
					attributes.IsBrowsable = _InsertType==InsertType.Extension;
					break;
				case ("propInsertPositionType"):
					attributes.IsBrowsable = _InsertType!=InsertType.Extension;
					break;
				case ("propInsertPositionIndex"):
					attributes.IsBrowsable = _InsertType!=InsertType.Extension;
					break;
				#endregion Provides Better Representation
			}
		}

		#endregion Dynamic Property

		#region Public Properties

		#region Dynamic Property

		/// <summary>
		/// Changing this value changes which other properties the provider shows.
		/// </summary>
		[DefaultValue (typeof(InsertType), "String")]
		[PropertyOrder (1)]
		[Category ("General")]
		[PropertyAttributesProvider ("DynamicPropertyAttributesProvider")]
		public InsertType propInsert
		{
			get { return _InsertType; }
			set { _InsertType = value; }
		}
		#region Position
		[PropertyOrder (2)]
		[PropertyAttributesProvider ("DynamicPropertyAttributesProvider")]
		[Category ("Position")]
		public InsertPositionType propInsertPositionType
		{
			get { return _PositionKind; }
			set { _PositionKind = value; }
		}
		[PropertyOrder (3)]
		[PropertyAttributesProvider ("DynamicPropertyAttributesProvider")]
		[Category ("Position")]
		public int propInsertPositionIndex
		{
			get { return _CustomPositionIndex; }
			set { _CustomPositionIndex = value; }
		}
		#endregion Position
		#region DateTime
		[PropertyOrder (4)]
		[PropertyAttributesProvider ("DynamicPropertyAttributesProvider")]
		[Category ("Date and Time")]
		public DateTime propInsertDateTime
		{
			get{ return _Date; }
			set
			{
				_Date = value;
			}
		}
		/// <summary>
		/// Exposes the sample text, not the format string. The getter finds the row whose format
		/// matches _DateTimeFormat and returns its sample, and the setter finds the row holding the
		/// given sample and stores its format. Setting "16h32m" stores HH\hmm\m.
		/// </summary>
		[PropertyOrder (5)]
		[PropertyAttributesProvider ("DynamicPropertyAttributesProvider")]
		[Category ("Date and Time")]
		[TypeConverter (typeof(DateTimeFormatConverter))]
		public string propInsertDateTimeFormat
		{
			get
			{
				int Index = 0;
				while (ActionInsert._DateTimeFormatLookup[Index, 0] != _DateTimeFormat)
					Index++;
				return ActionInsert._DateTimeFormatLookup[Index, 1];
			}
			set
			{
				int Index = 0;
				while (ActionInsert._DateTimeFormatLookup[Index, 1] != value)
					Index++;
				_DateTimeFormat = ActionInsert._DateTimeFormatLookup[Index, 0];
			}
		}
		#endregion DateTime
		#region Number
		[PropertyOrder (6)]
		[PropertyAttributesProvider ("DynamicPropertyAttributesProvider")]
		[Category ("Number")]
		public int propInsertNumber
		{
			get{ return _Number; }
			set
			{
				_Number = value;
			}
		}
		#endregion Number
		#region Counter
		[PropertyOrder (7)]
		[PropertyAttributesProvider ("DynamicPropertyAttributesProvider")]
		[Category ("Counter")]
		public int propInsertCounterStart
		{
			get{ return _CounterStart; }
			set
			{
				_CounterStart = value;
			}
		}
		[PropertyOrder (8)]
		[PropertyAttributesProvider ("DynamicPropertyAttributesProvider")]
		[Category ("Counter")]
		public int propInsertCounterEnd
		{
			get{ return _CounterEnd; }
			set
			{
				_CounterEnd = value;
			}
		}
		[PropertyOrder (9)]
		[PropertyAttributesProvider ("DynamicPropertyAttributesProvider")]
		[Category ("Counter")]
		public int propInsertCounterStep
		{
			get{ return _CounterStep; }
			set
			{
				_CounterStep = value;
			}
		}
		/// <summary>
		/// Uses the same sample-to-format mapping as the date format, over the counter table:
		/// choosing "001" stores d3, which formats 7 as 007.
		/// </summary>
		[PropertyOrder (10)]
		[PropertyAttributesProvider ("DynamicPropertyAttributesProvider")]
		[Category ("Counter")]
		[TypeConverter (typeof(CounterFormatConverter))]
		public string propInsertCounterFormat
		{
			get
			{
				int Index = 0;
				while (ActionInsert._CounterFormatLookup[Index, 0] != _CounterFormat)
					Index++;
				return ActionInsert._CounterFormatLookup[Index, 1];
			}
			set
			{
				int Index = 0;
				while (ActionInsert._CounterFormatLookup[Index, 1] != value)
					Index++;
				_CounterFormat = ActionInsert._CounterFormatLookup[Index, 0];
			}
		}
		#endregion Counter
		#region String
		[PropertyOrder (11)]
		[PropertyAttributesProvider ("DynamicPropertyAttributesProvider")]
		[Category ("String")]
		public string propInsertString
		{
			get{ return _String; }
			set
			{
				_String = value;
			}
		}
		#endregion String
		#region Char
		[PropertyOrder (12)]
		[PropertyAttributesProvider ("DynamicPropertyAttributesProvider")]
		[Category ("Char")]
		public byte propInsertCharASCIICode
		{
			get{ return _CharASCIICode; }
			set
			{
				_CharASCIICode = value;
			}
		}
		#endregion Char
		#region Extension
		[PropertyOrder (13)]
		[PropertyAttributesProvider ("DynamicPropertyAttributesProvider")]
		[Category ("Extension")]
		public string propInsertExtension
		{
			get{ return _Extension; }
			set
			{
				_Extension = value;
			}
		}
		#endregion Extension
		#endregion Dynamic Property
		#endregion Public Properties
		#endregion Public Methods

        /// <summary>
        /// Gives the date format property a closed drop-down of the sample texts, which the setter
        /// looks up in the table.
        /// </summary>
        public class DateTimeFormatConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                // true means show a combobox
                return true;
            }
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                // true will limit to list. false will show the list, but allow free-form entry
                return true;
            }
            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                // Uses the static display list filled by the instance constructor.
                return new StandardValuesCollection(_DateTimeFormatDisplayList);
            }
        };

        /// <summary>
        /// Gives the counter format property the same closed drop-down, using the counter sample
        /// texts.
        /// </summary>
        public class CounterFormatConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                // true means show a combobox
                return true;
            }
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                // true will limit to list. false will show the list, but allow free-form entry
                return true;
            }
            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                return new StandardValuesCollection(_CounterFormatDisplayList);
            }
        };
	}
}
