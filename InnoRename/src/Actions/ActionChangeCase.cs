/*
 * Changes the letter case of a file name in one of seven modes and then hands the name to the base
 * action's Execute. The chosen mode is the only state of its own: it is saved as the enum member's
 * name followed by ';', read back after the base class has taken its own part of the attribute
 * string, copied by Clone and edited through propCase.
 */
using System;
using System.Resources;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.ComponentModel;
using System.Globalization;
using FormsUtils;

namespace Actions
{
	/// <summary>
	/// Summary description for ActionChangeCase.
	/// </summary>
	[TypeConverter (typeof (PropertiesDeluxeTypeConverter))]
	public class ActionChangeCase : BaseAction
	{
        /// <summary>
        /// Member names are written verbatim by SerializeAttributes and read back with Enum.Parse,
        /// so renaming a member stops saved strings holding the old name from parsing.
        /// </summary>
        public enum CaseType { 
            Lower, 
            Upper, 
            Invert, 
            CoWbOy, 
            WordFirstLetterLower, 
            WordFirstLetterUpper, 
            FirstLetterUpper 
        };

		private CaseType _caseType;

		/* Action    */
		public ActionChangeCase() : base()
		{
		}


		public override void SetCultureDependencies(ResourceManager rm, CultureInfo cult)
		{
			base.SetCultureDependencies(rm, cult);
 
			_DisplayName			= rm.GetString("txtIDtxtActionDoChangeCase", cult);
		}

		public override string SerializeAttributes()
		{
			return base.SerializeAttributes() + Enum.GetName(typeof(CaseType), _caseType) + ";";
		}

		/// <summary>
		/// The base call goes first and shortens Attributes past its own part, so this action's
		/// segment must sit at the front and end in ';', as SerializeAttributes writes it. Parsing
		/// ignores case, so "upper;" restores Upper.
		/// </summary>
		public override bool UnSerializeAttributes(ref string Attributes)
		{
			if (!base.UnSerializeAttributes(ref Attributes)) return false;
				
			string s	= Attributes.Substring(0, Attributes.IndexOf(";"));
			_caseType	= (CaseType) Enum.Parse(typeof(CaseType), s, true);
			Attributes	= Attributes.Remove(0, Attributes.IndexOf(";") +1);
		 
			return true;
		}

		public override string DisplaySerializeAttributes()
		{
			return base.DisplaySerializeAttributes() + " " + _ResourceManager.GetString("txtID_WithParameters", _Culture) + " '" + Enum.GetName(typeof(CaseType), 	_caseType)+ "'";
		}

		public override BaseAction Clone()
		{
			ActionChangeCase lClonedAction;
			lClonedAction = (ActionChangeCase) base.Clone();
            
			lClonedAction._caseType	= _caseType;
						
			return lClonedAction;
		}

		public override bool Execute(ref string Name)
		{            
			switch (_caseType)
			{
				case CaseType.Lower:	
					// ToLower and ToUpper without arguments use the current culture's casing
					// rules.
					Name= Name.ToLower();
					break;

				case CaseType.Upper:	
					Name= Name.ToUpper();
					break;
			
				// Non-letters are neither lower case nor changed by ToLower, so they pass through
				// unchanged: "aB1" becomes "Ab1".
				case CaseType.Invert:					
				{
					string lString	= "";
					for (int i = 0; i < Name.Length; i++) 
					{
						if (Char.IsLower(Name[i]))
							lString += Char.ToUpper(Name[i]);
						else
							lString += Char.ToLower(Name[i]);
					}
					Name= lString;
					break;
				}

				// The toggle flips on every character, including spaces and digits, so the pattern
				// follows the character position and not the letter count: "ab cd" becomes "Ab
				// cD".
				case CaseType.CoWbOy:
				{
					bool lSwitch	= true;					
					string	lString	= "";

					for (int i = 0; i < Name.Length; i++) 
					{
						if (lSwitch)
							lString+= Char.ToUpper(Name[i]);
						else
							lString+= Char.ToLower(Name[i]);

						lSwitch= !lSwitch;
					}

					Name= lString;
					break;
				}

				// The pattern splits the name into alternating runs of word and non-word
				// characters, and only the first character of each run is touched. A non-word run
				// never starts with a letter, and a word run may start with a digit or '_', which
				// is then left alone: "My File" becomes "my file".
				case CaseType.WordFirstLetterLower:				
				{
					string	lString		= "";
					string	lWordPattern	= "\\w+|\\W+";
					
					foreach (Match lMatch in Regex.Matches(Name, lWordPattern))
					{				
						string lString2 = lMatch.ToString();

						if (Char.IsUpper(lString2[0]))
						{
							lString2 = Char.ToLower(lString2[0]) + lString2.Substring(1, lString2.Length - 1);
						}
					
						lString += lString2;
					}

					Name = lString;
					break;
				}

				// This works like the lower-case variant. Because '_' counts as a word character,
				// "my_file name" becomes "My_file Name".
				case CaseType.WordFirstLetterUpper:				
				{
					string	lString		= "";
					string	lWordPattern	= "\\w+|\\W+";
					
					foreach (Match lMatch in Regex.Matches(Name, lWordPattern))
					{				
						string lString2 = lMatch.ToString();

						if (Char.IsLower(lString2[0]))
						{
							lString2 = Char.ToUpper(lString2[0]) + lString2.Substring(1, lString2.Length - 1);
						}
					
						lString += lString2;
					}

					Name = lString;
					break;
				}

				// Only the first character changes and the rest is kept as it is, so "hELLO"
				// becomes "HELLO". An empty name is skipped because Name[0] would not exist.
				case CaseType.FirstLetterUpper:					
				{
					if (Name.Length > 0)
						Name = Char.ToUpper(Name[0]) + Name.Substring(1, Name.Length - 1);
					break;
				}
			}
			
			// The case change is finished before the base action runs, so the base sees the
			// converted name.
			if (!base.Execute(ref Name)) return false;
						
			return true;
		}
				
		/* Properties*/

		[PropertyOrder(1)]
		[Category("General")]
		public CaseType propCase
		{
			get { return _caseType; }
			set { _caseType = value; }
		} 		
	}
}
