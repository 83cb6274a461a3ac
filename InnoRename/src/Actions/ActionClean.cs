using System;
using System.ComponentModel;
using System.Collections;

using System.Windows.Forms;
using System.Globalization;

using System.IO;
using System.Resources;
using System.Text.RegularExpressions;
using FormsUtils;

namespace Actions
{
	/// <summary>
	/// Action which cleans the filename.
	/// Removes "bad" patterns from the filename.
	/// </summary>
	[TypeConverter(typeof(FormsUtils.PropertiesDeluxeTypeConverter))]
	internal class ActionClean : BaseAction
	{	
		/// <summary>
		/// Set the translated display name of the action
		/// </summary>
		/// <param name="rm"> The resource manager </param>
		/// <param name="cult"> The culture </param>
		public override void SetCultureDependencies(ResourceManager rm, CultureInfo cult)
		{
			base.SetCultureDependencies(rm, cult);
			_DisplayName = rm.GetString("txtIDtxtActionDoClean", cult);
		}

		/// <summary>
		/// Serialize attributes parameters needed to create a SerializableAction
		/// </summary>
		/// <returns> A string containing the serialize attribut </returns>
		public override string SerializeAttributes()
		{	
			return base.SerializeAttributes()
				+System.Convert.ToString(_DeleteSpecialCharacters) + ";"
				+System.Convert.ToString(_ReplaceDotBySpace) + ";"
				+System.Convert.ToString(_RemoveSpaceInExcess) + ";"
				+System.Convert.ToString(_RemoveTextIntoParenthesis) + ";"
				+System.Convert.ToString(_RemoveTextFromDictionnary) + ";"
  			    +System.Convert.ToString(_RemoveTextAfterDictionnary) + ";"
				+System.Convert.ToString(_RemoveYearsNumbers) + ";";
		}

		/// <summary>
		/// Init the attributes (serialized to string and given into the parameter Attributes).
		/// </summary>
		/// <param name="Attributes"> The input string containing the attributes </param>
		/// <returns> False on error </returns>
		public override bool UnSerializeAttributes(ref string Attributes)
		{
			if (base.UnSerializeAttributes(ref Attributes) == false)
				return false;

			_DeleteSpecialCharacters = System.Convert.ToBoolean(Attributes.Substring(0, Attributes.IndexOf(";")));
			Attributes = Attributes.Remove(0, Attributes.IndexOf(";") + 1);

			_ReplaceDotBySpace = System.Convert.ToBoolean(Attributes.Substring(0, Attributes.IndexOf(";")));
			Attributes = Attributes.Remove(0, Attributes.IndexOf(";") + 1);
		
			_RemoveSpaceInExcess = System.Convert.ToBoolean(Attributes.Substring(0, Attributes.IndexOf(";")));
			Attributes = Attributes.Remove(0, Attributes.IndexOf(";") + 1);

			_RemoveTextIntoParenthesis = System.Convert.ToBoolean(Attributes.Substring(0, Attributes.IndexOf(";")));
			Attributes = Attributes.Remove(0, Attributes.IndexOf(";") + 1);

			_RemoveTextFromDictionnary = System.Convert.ToBoolean(Attributes.Substring(0, Attributes.IndexOf(";")));
			Attributes = Attributes.Remove(0, Attributes.IndexOf(";") + 1);

			_RemoveTextAfterDictionnary = System.Convert.ToBoolean(Attributes.Substring(0, Attributes.IndexOf(";")));
			Attributes = Attributes.Remove(0, Attributes.IndexOf(";") + 1);

			_RemoveYearsNumbers = System.Convert.ToBoolean(Attributes.Substring(0, Attributes.IndexOf(";")));
			Attributes = Attributes.Remove(0, Attributes.IndexOf(";") + 1);

			return true;
		}

		/// <summary>
		/// Return the tranlated action
		/// </summary>
		/// <returns> The translated name of the action </returns>
		public override string DisplaySerializeAttributes()
		{
			string ps_DeleteSpecialCharacters = "";
			string ps_ReplaceDotBySpace = "";
			string ps_RemoveSpaceInExcess = "";
			string ps_RemoveTextIntoParenthesis = "";
			string ps_RemoveTextFromDictionnary = "";
			string ps_RemoveTextAfterDictionnary = "";
			string ps_RemoveYearsNumbers = "";

			if (_DeleteSpecialCharacters == true)
				ps_DeleteSpecialCharacters = " " + _ResourceManager.GetString("txtID_DeleteSpecialCharacters", _Culture);

			if (_ReplaceDotBySpace == true)
				ps_ReplaceDotBySpace = " " + _ResourceManager.GetString("txtID_ReplaceDotBySpace", _Culture);

			if (_RemoveSpaceInExcess == true)
				ps_RemoveSpaceInExcess = " " + _ResourceManager.GetString("txtID_RemoveSpaceInExcess", _Culture);

			if (_RemoveTextIntoParenthesis == true)
				ps_RemoveTextIntoParenthesis = " " + _ResourceManager.GetString("txtID_RemoveTextIntoParenthesis", _Culture);

			if (_RemoveTextFromDictionnary == true)
				ps_RemoveTextFromDictionnary = " " + _ResourceManager.GetString("txtID_RemoveTextFromDictionnary", _Culture);

			if (_RemoveTextAfterDictionnary == true)
				ps_RemoveTextAfterDictionnary = " " + _ResourceManager.GetString("txtID_RemoveTextAfterDictionnary", _Culture);

			if (_RemoveYearsNumbers == true)
				ps_RemoveYearsNumbers = " " + _ResourceManager.GetString("txtID_RemoveYearsNumbers", _Culture);

			return base.DisplaySerializeAttributes() + " " + _ResourceManager.GetString("txtID_WithParameters", _Culture) + " "
				+ "'" + ps_DeleteSpecialCharacters + "'" + " "
				+ "'" + ps_ReplaceDotBySpace + "'" + " "
				+ "'" + ps_RemoveSpaceInExcess + "'" + " "
				+ "'" + ps_RemoveTextIntoParenthesis + "'" + " "
				+ "'" + ps_RemoveTextFromDictionnary + "'" + " "
				+ "'" + ps_RemoveTextAfterDictionnary + "'" + " "
				+ "'" + ps_RemoveYearsNumbers + "'";
		}

		/// <summary>
		/// Clone this action.
		/// Don't forget to add all your variables for a correct copy.
		/// </summary>
		/// <returns> A copy of this object </returns>
		public override BaseAction Clone()
		{
			ActionClean ac_cpy = (ActionClean) base.Clone();

			ac_cpy._DeleteSpecialCharacters			= _DeleteSpecialCharacters;
			ac_cpy._ReplaceDotBySpace				= _ReplaceDotBySpace;
			ac_cpy._RemoveSpaceInExcess				= _RemoveSpaceInExcess;
			ac_cpy._RemoveTextIntoParenthesis		= _RemoveTextIntoParenthesis;
			ac_cpy._RemoveTextFromDictionnary		= _RemoveTextFromDictionnary;
			ac_cpy._RemoveTextAfterDictionnary		= _RemoveTextAfterDictionnary;
			ac_cpy._RemoveYearsNumbers				= _RemoveYearsNumbers;

			return ac_cpy;
		}

		/// <summary>
		/// Init datas. (read the dictionnary)
		/// </summary>
		public override void Init() 
		{
			base.Init();

			//read the _DICTIONNARY; without it the list stays empty
			_DictionnaryList = new ArrayList();
			if (System.IO.File.Exists(System.IO.Path.Combine(System.IO.Path.GetDirectoryName(Application.ExecutablePath), _DICTIONNARY)))
			{
				System.IO.TextReader tr_data = new StreamReader(System.IO.Path.Combine(System.IO.Path.GetDirectoryName(Application.ExecutablePath), _DICTIONNARY));
				try
				{
					string ps_data = "";
					while(ps_data != null)
					{
						ps_data = tr_data.ReadLine();
						if (ps_data != null) 
						{
							_DictionnaryList.Add(ps_data);
						}	
					}
				}
				catch(System.Exception e)
				{
					Global.GlobalApp.Log(e.ToString());

					Global.GlobalApp.Log(_ResourceManager.GetString("txtIDDialog_Msg_36", _Culture) + Global.GlobalApp.ErrorCode(1));
					if (_DictionnaryAlreadyLoaded == false)
						Global.GlobalApp.ShowDialog("", _ResourceManager.GetString("txtIDDialog_Msg_36", _Culture) + Global.GlobalApp.ErrorCode(1), Nevron.UI.WinForm.NSystemImages.Error);
				}
				finally
				{
					tr_data.Close();
				}
			}
			_DictionnaryAlreadyLoaded = true;
		}

		/// <summary>
		/// Execute the BaseAction action.
		/// Clean a file Name and return the new file Name. It is based on the checked actions. (see source code)
		/// </summary>
		/// <param name="Name"> The source filename </param>
		/// <returns> False on error </returns>
		public override bool Execute(ref string Name)
		{					
			if (_RemoveTextFromDictionnary == true)
			{
				string ps_data = Name;
				if (_ReplaceDotBySpace == true)
					ps_data = Regex.Replace(ps_data, "[\\.\\-_]{1,}", " ");

				foreach(string ps_word in _DictionnaryList)
				{
					string ps_data_lc = ps_data.ToLower();
					string ps_word_lc = ps_word.ToLower().Trim();

					Match m = Regex.Match(ps_data_lc, "\\b" + Regex.Escape(ps_word_lc) + "\\b");
					if (m.Success)
					{
						if (_RemoveTextAfterDictionnary == true)
							ps_data = ps_data.Remove(m.Index);
						else
							ps_data = ps_data.Remove(m.Index, ps_word_lc.Length);
					}
				}
				Name = ps_data;
			}

			if (_RemoveTextIntoParenthesis == true)
			{
				Name = Regex.Replace(Name, "\\(.*?\\)", "");
				Name = Regex.Replace(Name, "\\[.*?\\]", "");
				Name = Regex.Replace(Name, "\\{.*?\\}", "");
			}

			if (_RemoveYearsNumbers == true)
			{
				Name = Regex.Replace(Name, "\\d{4,}", "", RegexOptions.IgnoreCase);
			}

			if (_DeleteSpecialCharacters == true)
			{
				Name = Regex.Replace(Name, "[^0-9a-z\\s\\.'ÀÁÂÃÄÅàáâãäåÒÓÔÕÖØòóôõöøÈÉÊËèéêëÇçÌÍÎÏìíîïÙÚÛÜùúûüÿÑñ]", "",  RegexOptions.IgnoreCase);
			}

			if (_ReplaceDotBySpace == true)
			{
				Name = Regex.Replace(Name, "[\\.\\-_]{1,}", " ");
			}

			if (_RemoveSpaceInExcess == true)
			{
				Name = Regex.Replace(Name, "\\s{2,}"," ");
				Name  = Name.Trim();
			}

			if (base.Execute(ref Name) == false)
				return false;

			return true;
		}

		/// <summary>
		/// For more specifics variables for PropertiesDeluxe
		/// Allow to hide, show or change more properties of properties Deluxe
		/// </summary>
		/// <param name="attributes"></param>
		public virtual void DynamicPropertyAttributesProvider(FormsUtils.PropertyAttributes attributes)
		{
		}

		//default value for properties
		/// <summary>
		/// Delete all special characters from the filename except (dot, space, apostrophe, a-z, accented letters, 0-9)
		/// </summary>
		[PropertyOrder(1),Category("General"),DefaultValue(typeof(bool),"true")]
		public bool propDeleteSpecialCharacters 
		{
			set{_DeleteSpecialCharacters=value;}
			get{return _DeleteSpecialCharacters;}
		}

		/// <summary>
		/// Replace dot into filename by a space.
		/// </summary>
		[PropertyOrder(2),Category("General"),DefaultValue(typeof(bool),"true")]
		public bool propReplaceDotBySpace 
		{
			set{_ReplaceDotBySpace=value;}
			get{return _ReplaceDotBySpace;}
		}

		/// <summary>
		/// Remove space which is repeated.
		/// E.g: "filename        name" -> "filename name"
		/// </summary>
		[PropertyOrder(3),Category("General"),DefaultValue(typeof(bool),"true")]
		public bool propRemoveSpaceInExcess 
		{
			set{_RemoveSpaceInExcess=value;}
			get{return _RemoveSpaceInExcess;}
		}

		/// <summary>
		/// Remove any characters and numeric characters contained in parenthesis, brackets and braces
		/// E.g: "(filename)" -> ""
		/// </summary>
		[PropertyOrder(4),Category("General"),DefaultValue(typeof(bool),"true")]
		public bool propRemoveTextIntoParenthesis 
		{
			set{_RemoveTextIntoParenthesis=value;}
			get{return _RemoveTextIntoParenthesis;}
		}

		/// <summary>
		/// Remove any words which contained in the _DICTIONNARY (see source)
		/// E.g: "dvdrip" -> ""
		/// </summary>
		[PropertyOrder(5),Category("General"),DefaultValue(typeof(bool),"true")]
		public bool propRemoveTextFromDictionnary 
		{
			set{_RemoveTextFromDictionnary=value;}
			get{return _RemoveTextFromDictionnary;}
		}

		/// <summary>
		/// Remove any words from the found word into the dictionnary  and the end of filenme
		/// E.g: "my Good Movie dvdrip" -> "my Good Movie"
		/// </summary>
		[PropertyOrder(6),Category("General"),DefaultValue(typeof(bool),"true")]
		public bool propRemoveTextAfterDictionnary 
		{
			set{_RemoveTextAfterDictionnary=value;}
			get{return _RemoveTextAfterDictionnary;}
		}

		/// <summary>
		/// Remove any number, superior or equal to 4 numerics and consecutives.
		/// E.g: "my Good Movie 2000" -> "my Good Movie "
		/// </summary>
		[PropertyOrder(7),Category("General"),DefaultValue(typeof(bool),"true")]
		public bool propRemoveYearsNumbers 
		{
			set{_RemoveYearsNumbers=value;}
			get{return _RemoveYearsNumbers;}
		}

		//Private variables
		/// <summary>
		/// Path of the Dictionnary
		/// </summary>
		private const string _DICTIONNARY				= "Dictionnary.txt";

		private static bool _DictionnaryAlreadyLoaded;
		
		//default value for properties
		private bool _DeleteSpecialCharacters			= true;
		private bool _ReplaceDotBySpace					= true;
		private bool _RemoveSpaceInExcess				= true;
		private bool _RemoveTextIntoParenthesis			= true;
		private bool _RemoveTextFromDictionnary			= true;
		private bool _RemoveTextAfterDictionnary		= true;
		private bool _RemoveYearsNumbers				= true;

		/// <summary>
		/// Array Containing the dictionnary
		/// </summary>
		private static ArrayList _DictionnaryList;
	}
}
